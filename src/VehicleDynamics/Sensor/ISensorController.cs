using UnityEngine;

namespace VehicleDynamics.Sensor
{
    /// <summary>
    /// Values read from a vehicle's sensors.
    /// </summary>
    public interface ISensorController
    {
        float TimeInSeconds { get; }
        float TimeInMinutes { get; }
        string TimeInHhMm { get; }
        float SelfAligmentTorqueRaw { get; }
        float SelfAlignmentTorqueNormalized { get; }
        Vector3 LocalAcceleration { get; }
        Vector3 LocalAccelerationNormalized { get; }
        Vector3 LocalAccelerationForPlatform { get; }
        float SpeedInKmPerHour { get; }
        float MeanSpeedInKmPerHour { get; }
        float SpeedNormalized { get; }
        Vector3 LocalVelocityRawInMeterPerSeconds { get; }
        float DistanceTraveledInMeters { get; }
        float DistanceTraveledInKilometers { get; }
        float DistanceRecorder { get; }
        float RpmNormalized { get; }
        float EngineVibrationRaw { get; }
        float EngineVibrationNormalized { get; }
        float EngineStartingVibrationNormalized { get; }
        float EngineStallingVibrationNormalized { get; }
        float EngineStoppingVibrationNormalized { get; }
        float GroundVibrationNormalized { get; }
        float AbsVibrationNormalized { get; }
        Vector3 RotationRaw { get; }
        Vector3 RotationNormalized { get; }
        float SlopePercentage { get; }
        float SuspensionStability { get; }
        bool IsSuspensionStable { get; }
        float EngineTemperature { get; }
        float OilTemperature { get; }
        float OilPressure { get; }
        float BrakePressure { get; }
        bool EngineIdling { get; }
        bool EngineInertia { get; }
        bool BrakeInMovement { get; }
    }
}
