namespace SMB_Adv.Dynamics
{
    /// <summary>
    /// Marks the part that pushes the bike body against its roll.
    /// </summary>
    public interface ICamberForceController
    {
    }
}
