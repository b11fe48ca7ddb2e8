using UnityEngine;

namespace VehicleDynamics
{
    public interface ISerializedSettings
    {
        Vector3 AsimetricDragCoefficient { get; }
        Cargo.Settings CargoSettings { get; }
        bool CanStall { get; }
        int SpeedLimit { get; }
        bool Has4WheelDrive { get; }
        bool HasDifferentialLock { get; }
        float LowRangeGearRatio { get; }
        SpeedSerializedSettings.Settings SpeedSettings { get; }
        RPMSerializedSettings.Settings RPMSettings { get; }
        EngineTempSerializedSettings.Settings EngineTempSettings { get; }
        DashboardSettings.Settings DashboardSettings { get; }
        RearviewSetting.Settings RearviewSettings { get; }
        ElectricEnginePowerSerializedSettings.Settings EnginePowerSettings { get; }
        string CustomBabelConfig { get; }
    }
}
