/*
 * Sensor source for the ISensorController interface that answers only SpeedNormalized, from the
 * assigned vehicle's speed and MaxKMSpeed. Every other member shown throws NotSupportedException
 * when read, so callers must use SpeedNormalized alone.
 */
using UnityEngine;

namespace SMB_Adv.Sensors
{
    public class SMBSensorController : MonoBehaviour, VehicleDynamics.Sensor.ISensorController
    {
        /// <summary>
        /// Must be assigned in the Inspector; nothing in this class looks it up.
        /// </summary>
        [SerializeField] private VehiclePhysics.VPTwoWheelController vehicle;
        /// <summary>
        /// Top speed in km/h that maps to 1; it must be above zero.
        /// </summary>
        [SerializeField] private float MaxKMSpeed;

        private void Start()
        {
          
        }

        /// <summary>
        /// These throw at the moment they are read, not when the object is built, so the class
        /// works wherever only SpeedNormalized is read.
        /// </summary>
        public float TimeInSeconds => throw new System.NotSupportedException();

        public float TimeInMinutes => throw new System.NotSupportedException();

        public string TimeInHhMm => throw new System.NotSupportedException();

        public float SelfAligmentTorqueRaw => throw new System.NotSupportedException();

        public float SelfAlignmentTorqueNormalized => throw new System.NotSupportedException();

        public Vector3 LocalAcceleration => throw new System.NotSupportedException();

        public Vector3 LocalAccelerationNormalized => throw new System.NotSupportedException();

        public Vector3 LocalAccelerationForPlatform => throw new System.NotSupportedException();

        public float SpeedInKmPerHour => throw new System.NotSupportedException();

        public float MeanSpeedInKmPerHour => throw new System.NotSupportedException();

        /// <summary>
        /// Multiplies speed by 3.6 and divides by MaxKMSpeed, with no clamping. Speed 25 with
        /// MaxKMSpeed 180 gives 90 / 180 = 0.5, and speed 60 gives 1.2. A MaxKMSpeed of 0 gives
        /// infinity or NaN rather than an exception, since this is float division.
        /// </summary>
        public float SpeedNormalized => vehicle.speed * 3.6f / MaxKMSpeed;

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
