/*
 * Reports the physics vehicle's speed in m/s and in km/h, where 10 m/s gives 36; with no vehicle
 * it reports zero.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class VehicleRigidbodyComponent : VehicleDataComponent, IVehicleRigidbody
    {
        public float SpeedInMeterPerSecond() => PhysicsVehicle != null ? PhysicsVehicle.speed : 0f;

        public float SpeedInKilometersPerHour() => SpeedInMeterPerSecond() * 3.6f;
    }
}
