/*
 * Writes out a whole IConfigurationSettings object in one Write call.
 */
namespace TellaDor.Configuration
{
    public interface IConfigurationSettingsWritter
    {
        void Write(IConfigurationSettings configurationSettings);
    }
}
