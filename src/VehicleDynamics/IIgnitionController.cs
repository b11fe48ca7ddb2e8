/*
 * Exposes the ignition key state and a blocked flag, each with a setter.
 */
namespace VehicleDynamics
{
    public interface IIgnitionController
    {
        IgnitionState Status { get; }

        bool IsBlocked { get; }

        void SetBlocked(bool blocked);

        void SetKeyStatus(IgnitionState status);
    }
}
