/*
 * Holds configuration text as key/value pairs and converts it on request into strings, ints,
 * floats, bools or comma lists, parsing numbers in invariant culture. Load reads the file under
 * the game's data path through ReadPairs. The constructor then copies every Webcam_ pair into the
 * webcam DB. LoadConfigurationParams can add or overwrite entries later, and the getters and
 * product lists read whatever the dictionary holds at call time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace TellaDor.Configuration
{
    /// <summary>
    /// The configuration read from a plain file of "Key=Value" lines ('#' starts a comment).
    /// Lists are comma separated; "Webcam_ID=Device" lines make the webcam DB.
    /// </summary>
    public class FileConfiguration : IConfiguration
    {
        public const string FileName = "Configuration.ini";
        private const string WebcamPrefix = "Webcam_";

        private readonly Dictionary<string, string> _values;

        public FileConfiguration(Dictionary<string, string> values)
        {
            // Keeps the caller's dictionary itself, so LoadConfigurationParams writes into that
            // same dictionary.
            _values = values;
            // Property initializers run before this body, so WebcamConfigurationDB already exists
            // here. Only pairs present at construction reach it; for example, "Webcam_Front=Cam A"
            // gives ID "Front" and device "Cam A".
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (pair.Key.StartsWith(WebcamPrefix))
                {
                    WebcamConfigurationDB.Params.Add(new WebcamConfigParam { ID = pair.Key.Substring(WebcamPrefix.Length), DeviceName = pair.Value });
                }
            }
        }

        /// <summary>
        /// The configuration of the file under Application.dataPath; empty when there is none.
        /// </summary>
        public static FileConfiguration Load()
        {
            return new FileConfiguration(ReadPairs(Path.Combine(Application.dataPath, FileName)));
        }

        public static Dictionary<string, string> ReadPairs(string path)
        {
            var values = new Dictionary<string, string>();
            // A missing file yields an empty dictionary, so every getter then reports the key as
            // absent.
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                // Lines whose first non-blank character is '#', and lines without '=', are
                // skipped. A '#' later in a line stays part of the value.
                if (line.TrimStart().StartsWith("#") || equals < 0)
                {
                    continue;
                }
                // Only the first '=' splits the line, so "A = b=c" gives key "A" and value "b=c".
                // A repeated key keeps its last value.
                values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
            return values;
        }

        public bool TryGetValue(string key, out string value)
        {
            return _values.TryGetValue(key, out value);
        }

        public bool TryGetValue(string key, out int value)
        {
            // On a missing key or bad text the out value is 0 and the result is false.
            value = 0;
            return _values.TryGetValue(key, out string text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public bool TryGetValue(string key, out bool value)
        {
            value = false;
            if (!_values.TryGetValue(key, out string text))
            {
                return false;
            }
            // "1" and "0" are accepted first. Other text goes to bool.TryParse, which accepts true
            // or false in any letter case.
            if (text == "1" || text == "0")
            {
                value = text == "1";
                return true;
            }
            return bool.TryParse(text, out value);
        }

        public bool TryGetValue(string key, out float value)
        {
            value = 0f;
            return _values.TryGetValue(key, out string text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public bool TryGetValue(string key, out string[] value)
        {
            value = null;
            if (!_values.TryGetValue(key, out string text))
            {
                return false;
            }
            // Empty parts are dropped before trimming, so "a, ,b," gives "a", "" and "b". An empty
            // value still returns true with an empty array.
            value = Array.ConvertAll(text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), s => s.Trim());
            return true;
        }

        public string GetValue(string key)
        {
            // A missing key yields an empty string rather than failing.
            return _values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public void LoadConfigurationParams(Dictionary<string, Param> configParams)
        {
            foreach (KeyValuePair<string, Param> pair in configParams)
            {
                // Each Param's ToString becomes the stored text, and a null Param stores null.
                _values[pair.Key] = pair.Value?.ToString();
            }
        }

        /// <summary>
        /// Created once per instance; apart from the webcam DB, nothing here fills these stores.
        /// </summary>
        public ParamDB OriginalSimParametersDB { get; } = new ParamDB();
        public FoscamConfigDB FoscamConfigurationDB { get; } = new FoscamConfigDB();
        public ConfigurationParamDB ConfigurationParametersDB { get; } = new ConfigurationParamDB();
        public ResultDB ResultsParametersDB { get; } = new ResultDB();
        public WebcamConfigDB WebcamConfigurationDB { get; } = new WebcamConfigDB();
        /// <summary>
        /// Each read splits the value again and returns a new array, or an empty one when the key
        /// is absent.
        /// </summary>
        public string[] ProductVehicles { get { return List("Product_Vehicles"); } }
        public string[] ProductScenes { get { return List("Product_Scenes"); } }
        public string[] ProductExercises { get { return List("Product_Exercises"); } }
        public string[] ProductWeathers { get { return List("Product_Weathers"); } }
        public Dictionary<string, ExerciseTemplate> ExerciseTemplatesDB { get; } = new Dictionary<string, ExerciseTemplate>();

        /// <summary>
        /// The plain file holds no typed settings.
        /// </summary>
        public T GetSetting<T>() where T : ConfigurableSetting
        {
            // Returns null for every T.
            return null;
        }

        public bool IsOtherSimulatorInstanceRunning { get; set; }
        public string[] validProcesses { get; set; } = new string[0];
        public IConfigInstructor ConfigurationInstructor { get { return null; } }
        /// <summary>
        /// Reports the application's version, not a value from the file.
        /// </summary>
        public string Version { get { return Application.version; } }

        private string[] List(string key)
        {
            // Turns a missing key into an empty array, so callers of the product lists never get
            // null.
            return TryGetValue(key, out string[] value) ? value : new string[0];
        }
    }
}
