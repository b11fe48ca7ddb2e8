/*
 * Holds per-vehicle settings data. One ScriptableObject asset exposes its serialized fields
 * through the read-only properties of ISerializedSettings. Nested serializable Settings classes
 * cover gauges, the dashboard offset, engine temperature and power, and rear-view mirrors. A
 * vehicle component builds a Simucube settings file name from the vehicle's name and, if the file
 * exists under the data folder, loads it into the vehicle's wheel device input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;

namespace VehicleDynamics
{
    public class SerializedSettings : ScriptableObject, ISerializedSettings
    {
        public PropulsionType propulsionType;
        public bool hasGearbox = true;
        public Cargo.Settings cargoSettings;
        public Vector3 asimetricDragCoefficient;
        public bool canStall = true;
        public int speedlimit = 60;
        public bool has4WheelDrive;
        public bool hasDifferentialLock;
        public float lowRangeGearRatio = 2.72f;
        public SpeedSerializedSettings.Settings speedSettings;
        public RPMSerializedSettings.Settings rpmSettings;
        public EngineTempSerializedSettings.Settings engineTempSettings;
        public ElectricEnginePowerSerializedSettings.Settings enginePowerSettings;
        public DashboardSettings.Settings dashboardSettings;
        [Header("---Sin uso actual---")]
        public RearviewSetting.Settings rearviewSettings;
        [Header("---Babel Settings---")]
        public string customBabelConfig;

        /// <summary>
        /// Each property returns the field of the same name; propulsionType and hasGearbox have no
        /// property in this class.
        /// </summary>
        public Vector3 AsimetricDragCoefficient => asimetricDragCoefficient;
        public Cargo.Settings CargoSettings => cargoSettings;
        public bool CanStall => canStall;
        public int SpeedLimit => speedlimit;
        public bool Has4WheelDrive => has4WheelDrive;
        public bool HasDifferentialLock => hasDifferentialLock;
        public float LowRangeGearRatio => lowRangeGearRatio;
        public SpeedSerializedSettings.Settings SpeedSettings => speedSettings;
        public RPMSerializedSettings.Settings RPMSettings => rpmSettings;
        public EngineTempSerializedSettings.Settings EngineTempSettings => engineTempSettings;
        public DashboardSettings.Settings DashboardSettings => dashboardSettings;
        public RearviewSetting.Settings RearviewSettings => rearviewSettings;
        public ElectricEnginePowerSerializedSettings.Settings EnginePowerSettings => enginePowerSettings;
        public string CustomBabelConfig => customBabelConfig;
    }

    public class DashboardSettings
    {
        [System.Serializable]
        public class Settings
        {
            public float OffsetPosX;
            public float OffsetPosY;
        }
    }

    public class ElectricEnginePowerSerializedSettings:VehicleSerializedSettings
    {
        [Serializable]
        public class Settings
        {
            public int minPower;
            public int maxPower;
        }
    }

    public class EngineTempSerializedSettings : VehicleSerializedSettings
    {
        [Serializable]
        public class Settings
        {
            /// <summary>
            /// The defaults keep minTemp &lt; fineTemp &lt; maxTemp &lt; breakdownTemp.
            /// </summary>
            public int minTemp = 20;
            public int maxTemp = 85;
            public int fineTemp = 60;
            public int breakdownTemp = 150;
        }
    }

    public class RearviewSetting
    {
        [Serializable]
        public class Settings
        {
            /// <summary>
            /// False both for a null list and for an empty one.
            /// </summary>
            public bool hasElements => rearviewList != null && rearviewList.Count > 0;
            public List<RearviewSetting.Rearview> rearviewList = new List<RearviewSetting.Rearview>();

            /// <summary>
            /// Overwrites the name and both angle ranges of every mirror. Example: the third entry
            /// becomes "Rearview 2" with correct angles from (-3,-3,0) to (3,3,0). An instance
            /// listed twice gets the index of its first occurrence.
            /// </summary>
            public void SetDefaultValues()
            {
                foreach (var item in rearviewList)
                {
                    item.name = $"Rearview {rearviewList.IndexOf(item)}";
                    item.rearviewCorrectAngles.minValue = new Vector3(-3, -3, 0);
                    item.rearviewCorrectAngles.maxValue = new Vector3(3, 3, 0);
                    item.rearviewRandomCapAngles.minValue = new Vector3(-6, -10, 0);
                    item.rearviewRandomCapAngles.maxValue = new Vector3(7, 9, 0);
                }
            }
        }

        [Serializable]
        public class Rearview
        {
            [SerializeField] public string name;
            [SerializeField] public RearviewAngles rearviewCorrectAngles = new RearviewAngles();
            [SerializeField] public RearviewAngles rearviewRandomCapAngles = new RearviewAngles();

            [Serializable]
            public class RearviewAngles
            {
                [SerializeField] public Vector3 minValue;
                [SerializeField] public Vector3 maxValue;
            }
        }
    }


    public class RPMSerializedSettings : VehicleSerializedSettings
    {
        [Serializable]
        public class Settings : VehicleSerializedSettings.Settings
        {
            public new int OriginGreenRange = 2;
            public new int OriginOrangeRange = 3;
            public new int OriginRedRange = 4;
        }
    }

    public class SimucubeFileSettingsComponent : ComponentBasedModel.BaseVehicleComponent
    {
        /// <summary>
        /// A folder relative to Application.dataPath; InitWithDependencies joins the two.
        /// </summary>
        private string _root = "configuration/SimucubeSettings/";
        private string _extension = "txt";
        private VehiclePhysics.VehicleBase _vehicleBase = null;

        private string _filename = null;
        public FilenameExtension FilenameExtension { get; private set; } = null;

        /// <summary>
        /// Must run before InitWithDependencies, which reads _vehicleBase to build the file name.
        /// </summary>
        public override void InjectDependencies(ComponentBasedModel.IContainer container)
        {
            Vehicle vehicle = container.GetVehicleComponent<Vehicle>();
            _vehicleBase = vehicle.VehicleBase;
        }

        public override void InitWithDependencies()
        {
            string path = System.IO.Path.Combine(Application.dataPath, _root);
            CreateFilename();
            FilenameExtension = new FilenameExtension(path, _filename, _extension);

            Debug.Log($"Simucube file path: {FilenameExtension.FullPath}");

            // If no file exists, the wheel device input keeps its current settings.
            if (System.IO.File.Exists(FilenameExtension.FullPath))
            {
                LoadFile();
            }
        }

        void CreateFilename()
        {
            _filename = _vehicleBase.name;
            // The order matters: "Variant(Clone)" goes before "(Clone)" so that no "Variant" is
            // left behind. Example: "Truck Sound Variant(Clone)" becomes "Truck Sound ", then
            // "Truck  ", then "Truck".
            _filename = _filename.Replace("Variant(Clone)", "");
            _filename = _filename.Replace("(Clone)", "");
            _filename = _filename.Replace("Sound", "");
            _filename = _filename.Replace(" ", "");
        }

        void LoadFile()
        {
            // Takes the first such component found in the vehicle's children.
            VehiclePhysics.JALTALOR_VPWheelDeviceInput wheel = _vehicleBase.GetComponentInChildren<VehiclePhysics.JALTALOR_VPWheelDeviceInput>();
            SimucubeFileSettingsUtils.LoadFromJSON(FilenameExtension.FullPath, wheel);
        }
    }

    public class SpeedSerializedSettings : VehicleSerializedSettings
    {
        [Serializable]
        public class Settings : VehicleSerializedSettings.Settings
        {
            public Settings() : base()
            {

            }
        }
    }

    /// <summary>
    /// A MonoBehaviour base whose nested Settings supplies the gauge defaults shared by the speed
    /// settings.
    /// </summary>
    public class VehicleSerializedSettings : MonoBehaviour
    {
        [System.Serializable]
        public class Settings
        {
            public float NeedleVelocity = 5;
            public float MaxValueAngle = -20;
            public float ZeroValueAngle = 210;
            public int ValueMax = 200;
            public int ValueRange = 20;
            public int SeparatorsRange = 5;
            public float TextPercentage = 1;
        }
    }
}
