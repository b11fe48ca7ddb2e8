/*
 * Declares loading of configuration parameter dictionaries, general and restricted, and typed
 * TryGetValue lookups by key for string, int, bool, float and string array.
 */
using System.Collections.Generic;
using UnityEngine;
using TellaDor.Configuration;

public interface ISimulationConfig
{
    void LoadConfigurationParameters(Dictionary<string, TellaDor.Configuration.Param> configParameters);

    void LoadConfigurationRestringedParameters(Dictionary<string, TellaDor.Configuration.Param> configParameters);

    bool TryGetValue(string key, out string value);

    bool TryGetValue(string key, out int value);

    bool TryGetValue(string key, out bool value);

    bool TryGetValue(string key, out float value);

    bool TryGetValue(string key, out string[] value);
}
