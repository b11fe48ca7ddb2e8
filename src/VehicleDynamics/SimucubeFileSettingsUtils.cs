using System.IO;
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    public static class SimucubeFileSettingsUtils
    {
        /// <summary>
        /// Overwrites the wheel device's settings with the JSON file's values.
        /// </summary>
        public static void LoadFromJSON(string path, JALTALOR_VPWheelDeviceInput wheel)
        {
            if (wheel == null || !File.Exists(path))
            {
                return;
            }
            JsonUtility.FromJsonOverwrite(File.ReadAllText(path), wheel);
        }
    }
}
