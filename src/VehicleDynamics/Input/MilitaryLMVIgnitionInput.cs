/*
 * Drives an LMV ignition controller component. The TGC master and ignition buttons are polled on
 * each Update. The key state is read once in Init and then kept current by press and release
 * events for the key action.
 */
using Rewired;
using UnityEngine;
using VehiclePhysics.InputType;

namespace VehicleDynamics.Input
{
    public class MilitaryLMVIgnitionInput : VehicleComponentInput<MilitaryLMVIgnitionControllerComponent>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int TGCMaster = 481;
        [ActionIdProperty(typeof(RewiredActions))]
        public int KeyActive = 480;
        [ActionIdProperty(typeof(RewiredActions))]
        public int Ignition = 482;
        
        public override void Init(VehicleDynamics.IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v, inputService);
            // Starts the component with the key's actual state, because the events only report
            // changes that happen later.
            component.KeyInputState = inputService.GetButton(KeyActive);
        }

        public override void Update()
        {
            component.TgcEnabled = inputService.GetButton(TGCMaster);
            component.Ignition = inputService.GetButton(Ignition);
        }
        
        /// <summary>
        /// Press sets the key state to true and release sets it to false, so the component follows
        /// the physical key.
        /// </summary>
        protected override void SubscribeToInputEvents()
        {
            inputService.SubscribeButtonPressed(KeyPressed, KeyActive);
            inputService.SubscribeButtonReleased(KeyReleased, KeyActive);
        }

        private void KeyReleased(InputActionEventData obj)
        {
            component.KeyInputState=false;
        }

        private void KeyPressed(InputActionEventData obj)
        {
            component.KeyInputState=true;
        }
        
        /// <summary>
        /// Removes the same method-group delegates for the same action id; delegates for the same
        /// instance and method compare equal, so the handlers are removed.
        /// </summary>
        protected override void UnsubscribeToInputEvents()
        {
            inputService.UnsubscribeButtonPressed(KeyPressed, KeyActive);
            inputService.UnsubscribeButtonReleased(KeyReleased, KeyActive);
        }
    }
}
