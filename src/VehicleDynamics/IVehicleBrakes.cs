/*
 * Takes separate float inputs for the front and rear brakes.
 */
namespace VehicleDynamics
{
    public interface IVehicleBrakes
    {
        void SetFrontBrakeInput(float value);

        void SetRearBrakeInput(float value);
    }
}
