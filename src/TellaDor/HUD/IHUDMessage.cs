namespace TellaDor.HUD
{
    /// <summary>
    /// A message shown by the HUD components that can show messages.
    /// </summary>
    public interface IHUDMessage
    {
    }
}
