/*
 * Ripper lift and tilt inputs, plus a flag to block them.
 */
namespace VehicleDynamics
{
    public interface IRipper
    {
        bool InputsBlocked { get; set; }

        void SetLiftInput(float value);

        void SetTiltInput(float value);
    }
}
