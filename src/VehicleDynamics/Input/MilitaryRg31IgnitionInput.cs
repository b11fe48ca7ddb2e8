/*
 * Drives an RG31 ignition controller component. The two battery buttons and the ignition button
 * are polled on each Update. The key state is read once in Init and then kept current by press and
 * release events for the key action.
 */
using Rewired;
using UnityEngine;
using VehiclePhysics.InputType;

namespace VehicleDynamics.Input
{
    public class MilitaryRg31IgnitionInput : VehicleComponentInput<MilitaryRG31IgnitionControllerComponent>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int Battery1 = 491;
        [ActionIdProperty(typeof(RewiredActions))]
        public int Battery2 = 490;
        [ActionIdProperty(typeof(RewiredActions))]
        public int KeyActive = 480;
        [ActionIdProperty(typeof(RewiredActions))]
        public int Ignition = 482;
        

        public override void Init(VehicleDynamics.IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v, inputService);
            // Starts the component with the key's current state, because the event handlers only
            // see changes that happen later.
            component.KeyActive = inputService.GetButton(KeyActive);
        }

        /// <summary>
        /// Polling rewrites the battery and ignition flags every frame, so they always match the
        /// buttons' current state.
        /// </summary>
        public override void Update()
        {
            component.Battery1Enabled = inputService.GetButton(Battery1);
            component.Battery2Enabled = inputService.GetButton(Battery2);
            component.Ignition = inputService.GetButton(Ignition);
        }
        
        /// <summary>
        /// Press sets KeyActive to true and release sets it to false.
        /// </summary>
        protected override void SubscribeToInputEvents()
        {
            inputService.SubscribeButtonPressed(KeyPressed, KeyActive);
            inputService.SubscribeButtonReleased(KeyReleased, KeyActive);
        }

        private void KeyReleased(InputActionEventData obj)
        {
            component.KeyActive=false;
        }

        private void KeyPressed(InputActionEventData obj)
        {
            component.KeyActive=true;
        }
        
        /// <summary>
        /// Passes the same delegates and action id used when subscribing, so the handlers are
        /// removed.
        /// </summary>
        protected override void UnsubscribeToInputEvents()
        {
            inputService.UnsubscribeButtonPressed(KeyPressed, KeyActive);
            inputService.UnsubscribeButtonReleased(KeyReleased, KeyActive);
        }
    }
}
