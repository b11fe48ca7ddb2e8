/*
 * Works out a motorcycle's ignition block from the kill switch and kickstand buttons on each
 * physics step. It passes the block and the key status to the ignition controller.
 */
using System;
using Rewired;
using VehicleDynamics;
using VehiclePhysics.InputType;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class MotorcycleIgnitionInput : VehicleKeyInput
    {

        [ActionIdProperty(typeof(RewiredActions))]
        public int killSwitchButton = 233;
        [ActionIdProperty(typeof(RewiredActions))]
        public int kickStandButton = 234;

        private IGearbox gearbox;

        public override void Init(VehicleDynamics.IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v,inputService);
            gearbox = v.GetInteriorComponent<IGearbox>();       
        }


        public override void FixedUpdate()
        {
            // The block is set before the key status, so the controller sees this step's block
            // when it handles the key.
            bool blocked = GetIgnitionBlocked();          
            ignitionController.SetBlocked(blocked);
            IgnitionState status = GetKeyStatus();
            ignitionController.SetKeyStatus(status);
        }

        /// <summary>
        /// The kill switch alone is enough to block.
        /// </summary>
        private bool GetIgnitionBlocked()
        {
            if (inputService.GetButton(killSwitchButton))
            {
                return true;
            }

            // The kickstand blocks only when a gear is engaged; for example, kickstand down in
            // gear 0 gives false and in gear 1 gives true.
            if (inputService.GetButton(kickStandButton)&&gearbox.Gear()!=0)
            {
                return true;
            }

            return false;
        }
    }
}
