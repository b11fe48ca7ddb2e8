namespace VehicleDynamics.Sensor
{
    /// <summary>
    /// The speed sensor of a vehicle: reads the speed of the vehicle's physics. It has no
    /// maximum speed, so SpeedNormalized throws NotSupportedException when read.
    /// </summary>
    public class SpeedSensorComponent : VehicleDataComponent, ISensorController
    {
        public float SpeedInKmPerHour => PhysicsVehicle != null ? PhysicsVehicle.speed * 3.6f : 0f;

        public float SpeedNormalized => throw new System.NotSupportedException();
    }
}
