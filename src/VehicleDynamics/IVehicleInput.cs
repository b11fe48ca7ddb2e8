/*
 * Reads the throttle value and sets a float hidden brake input.
 */
namespace VehicleDynamics
{
    public interface IVehicleInput
    {
        float Throttle();

        void SetHiddenBrake(float value);
    }
}
