/*
 * Reports vehicle speed in metres per second and kilometres per hour.
 */
namespace VehicleDynamics
{
    public interface IVehicleRigidbody
    {
        float SpeedInMeterPerSecond();

        float SpeedInKilometersPerHour();
    }
}
