using UnityEngine;

namespace VehicleDynamics.Sensor
{
    /// <summary>
    /// The speed sensor of a vehicle: reads the speed of the vehicle's physics. Only the speed
    /// is measured; every other member throws NotSupportedException when read.
    /// </summary>
    public class SpeedSensorComponent : VehicleDataComponent, ISensorController
    {
        public float SpeedInKmPerHour => PhysicsVehicle != null ? PhysicsVehicle.speed * 3.6f : 0f;

        public float TimeInSeconds => throw new System.NotSupportedException();
        public float TimeInMinutes => throw new System.NotSupportedException();
        public string TimeInHhMm => throw new System.NotSupportedException();
        public float SelfAligmentTorqueRaw => throw new System.NotSupportedException();
        public float SelfAlignmentTorqueNormalized => throw new System.NotSupportedException();
        public Vector3 LocalAcceleration => throw new System.NotSupportedException();
        public Vector3 LocalAccelerationNormalized => throw new System.NotSupportedException();
        public Vector3 LocalAccelerationForPlatform => throw new System.NotSupportedException();
        public float MeanSpeedInKmPerHour => throw new System.NotSupportedException();
        public float SpeedNormalized => throw new System.NotSupportedException();
        public Vector3 LocalVelocityRawInMeterPerSeconds => throw new System.NotSupportedException();
        public float DistanceTraveledInMeters => throw new System.NotSupportedException();
        public float DistanceTraveledInKilometers => throw new System.NotSupportedException();
        public float DistanceRecorder => throw new System.NotSupportedException();
        public float RpmNormalized => throw new System.NotSupportedException();
        public float EngineVibrationRaw => throw new System.NotSupportedException();
        public float EngineVibrationNormalized => throw new System.NotSupportedException();
        public float EngineStartingVibrationNormalized => throw new System.NotSupportedException();
        public float EngineStallingVibrationNormalized => throw new System.NotSupportedException();
        public float EngineStoppingVibrationNormalized => throw new System.NotSupportedException();
        public float GroundVibrationNormalized => throw new System.NotSupportedException();
        public float AbsVibrationNormalized => throw new System.NotSupportedException();
        public Vector3 RotationRaw => throw new System.NotSupportedException();
        public Vector3 RotationNormalized => throw new System.NotSupportedException();
        public float SlopePercentage => throw new System.NotSupportedException();
        public float SuspensionStability => throw new System.NotSupportedException();
        public bool IsSuspensionStable => throw new System.NotSupportedException();
        public float EngineTemperature => throw new System.NotSupportedException();
        public float OilTemperature => throw new System.NotSupportedException();
        public float OilPressure => throw new System.NotSupportedException();
        public float BrakePressure => throw new System.NotSupportedException();
        public bool EngineIdling => throw new System.NotSupportedException();
        public bool EngineInertia => throw new System.NotSupportedException();
        public bool BrakeInMovement => throw new System.NotSupportedException();
    }
}
