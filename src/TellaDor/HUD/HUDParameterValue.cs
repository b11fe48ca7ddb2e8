namespace TellaDor.HUD
{
    /// <summary>
    /// One parameter shown for a drive session.
    /// </summary>
    public class HUDParameterValue
    {
    }
}
