/*
 * Takes lift and tilt inputs for a blade as floats.
 */
namespace VehicleDynamics
{
    public interface IMachineryBlade
    {
        void SetLiftInput(float value);

        void SetTiltInput(float value);
    }
}
