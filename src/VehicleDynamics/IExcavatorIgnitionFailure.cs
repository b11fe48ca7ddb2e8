/*
 * Switches one ignition failure cause on or off; value defaults to zero.
 */
namespace VehicleDynamics
{
    public interface IExcavatorIgnitionFailure
    {
        void SetIgnitionFailure(ExcavatorIgnitionFailure.Cause cause, bool failing, float value = 0f);
    }
}
