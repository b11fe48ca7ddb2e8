namespace VehicleDynamics.Sensor
{
    /// <summary>
    /// Values read from a vehicle's sensors.
    /// </summary>
    public interface ISensorController
    {
        float SpeedInKmPerHour { get; }
        float SpeedNormalized { get; }
    }
}
