/*
 * Holds an empty parameter store, which FileConfiguration exposes as ConfigurationParametersDB.
 */
namespace TellaDor.Configuration
{
    public class ConfigurationParamDB
    {
    }
}
