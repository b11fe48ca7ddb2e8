/*
 * Base for modules that drive one interior component: Init stores the vehicle and service, looks
 * the component up by type, then subscribes; Dispose unsubscribes.
 */
using System;
using TellaDor.Services;

namespace VehicleDynamics.Input
{
    /// <summary>
    /// Module that drives one interior component of the vehicle.
    /// </summary>
    [Serializable]
    public abstract class VehicleComponentInput<T> : BaseInputModule where T : class
    {
        protected T component;

        public override void Init(IVehicle v, IInputService inputService)
        {
            base.Init(v, inputService);
            component = v.GetInteriorComponent<T>();
            // Runs after the lookup so overrides can use component, which is null when no child
            // has a T.
            SubscribeToInputEvents();
        }

        protected virtual void SubscribeToInputEvents()
        {
        }

        protected virtual void UnsubscribeToInputEvents()
        {
        }

        public override void Dispose()
        {
            UnsubscribeToInputEvents();
        }
    }
}
