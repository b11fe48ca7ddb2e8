namespace TellaDor.Services
{
    /// <summary>
    /// A target the driver is asked to reach.
    /// </summary>
    public interface ITargetValue
    {
    }
}
