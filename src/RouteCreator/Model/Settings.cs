namespace TellaDor.Model
{
    /// <summary>
    /// The settings a route node carries.
    /// </summary>
    public class Settings
    {
    }
}
