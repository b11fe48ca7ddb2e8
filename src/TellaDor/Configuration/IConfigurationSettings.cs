/*
 * Typed store of ConfigurableSetting objects: get or set one by its type, or list them all.
 */
using System.Collections.Generic;

namespace TellaDor.Configuration
{
    public interface IConfigurationSettings
    {
        T GetSetting<T>() where T : ConfigurableSetting;
        void SetSetting<T>(T setting) where T : ConfigurableSetting;
        List<ConfigurableSetting> GetSettings();
    }
}
