namespace TellaDor.Configuration
{
    /// <summary>
    /// Base of the settings kept one per type by the configuration.
    /// </summary>
    public abstract class ConfigurableSetting
    {
    }
}
