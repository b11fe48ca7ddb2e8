namespace TellaDor.HUD
{
    /// <summary>
    /// A HUD screen that holds components.
    /// </summary>
    public interface IHScreen
    {
    }
}
