/*
 * Connects the kickstand action to the vehicle's kickstand. In Init it sets the kickstand from the
 * button's current state and subscribes to press and release events; Dispose removes those
 * subscriptions.
 */
using System;
using VehicleDynamics;
using Rewired;
using TellaDor.Services;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class kickstandInput : BaseInputModule
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int kickstandId = 234;

        IKickstand kickStand;

        public override void Init(IVehicle v, IInputService inputService)
        {
            base.Init(v, inputService);
            kickStand = v.GetInteriorComponent<IKickstand>();
            // Sets the initial mount state from the live button, because events only report later
            // changes.
            bool start = inputService.GetButton(kickstandId);
            kickStand.Mount(start);
            // A press mounts the kickstand and a release dismounts it, so the kickstand follows
            // the button while it is held.
            inputService.SubscribeButtonPressed(OnMount, kickstandId);
            inputService.SubscribeButtonReleased(OnDismount, kickstandId);
        }

        void OnMount(InputActionEventData obj)
        {
            kickStand.Mount(true);
        }

        void OnDismount(InputActionEventData obj)
        {
            kickStand.Mount(false);
        }

        public override void Dispose()
        {
            // If Init never ran, there is nothing to unsubscribe, and the early return skips it.
            if (inputService == null) return;

            // The same method groups and action id as in Init are passed, so those exact handlers
            // are removed.
            inputService.UnsubscribeButtonPressed(OnMount, kickstandId);
            inputService.UnsubscribeButtonReleased(OnDismount, kickstandId);
        }
    }
}
