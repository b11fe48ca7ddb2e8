/*
 * Central configuration contract: typed TryGetValue overloads read one key as string, int, bool,
 * float or string array through an out parameter and return a bool, while GetValue returns a
 * string directly. LoadConfigurationParams takes Param objects keyed by name, and properties
 * expose several parameter databases, product vehicle, scene, exercise and weather lists, exercise
 * templates, typed settings, instructor settings and the version. IsOtherSimulatorInstanceRunning
 * and validProcesses are settable.
 */
using System;
using System.Collections.Generic;
using TellaDor.Services;

namespace TellaDor.Configuration {

    public interface IConfiguration {
        bool TryGetValue(string key, out string value);

        bool TryGetValue(string key, out int value);

        bool TryGetValue(string key, out bool value);

        bool TryGetValue(string key, out float value);

        bool TryGetValue(string key, out string[] value);

        string GetValue(string key);

        void LoadConfigurationParams(Dictionary<string, Param> configParams);

        ParamDB OriginalSimParametersDB { get; }
        FoscamConfigDB FoscamConfigurationDB { get; }
        ConfigurationParamDB ConfigurationParametersDB { get; }
        ResultDB ResultsParametersDB { get; }
        WebcamConfigDB WebcamConfigurationDB { get; }
        String[] ProductVehicles { get; }
        String[] ProductScenes { get; }
        String[] ProductExercises { get; }
        String[] ProductWeathers { get; }
        Dictionary<string, ExerciseTemplate> ExerciseTemplatesDB { get; }

        T GetSetting<T>() where T : ConfigurableSetting;

        bool IsOtherSimulatorInstanceRunning { get; set; }

        string[] validProcesses { get; set; }

        IConfigInstructor ConfigurationInstructor { get; }

        String Version { get; }
    }
}
