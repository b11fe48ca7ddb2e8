/*
 * Two callbacks, OnUpdate and OnFixedUpdate, that an implementing vehicle behaviour exposes.
 */
namespace TellaDor.Vehicles
{
    public interface IUserVehicleBehaviourDeprecated
    {
        void OnUpdate();

        void OnFixedUpdate();
    }
}
