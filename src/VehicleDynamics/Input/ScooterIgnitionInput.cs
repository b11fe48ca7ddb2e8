/*
 * Works out a scooter's ignition block from the kill switch, kickstand and rear brake on each
 * physics step. It passes the block and the key status to the ignition controller, and stores both
 * results along with the raw button states in inspector fields.
 */
using System;
using Rewired;
using UnityEngine;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class ScooterIgnitionInput : VehicleKeyInput
    {        
        [ActionIdProperty(typeof(RewiredActions))]
        public int killSwitchButton= 233;
        [ActionIdProperty(typeof(RewiredActions))]
        public int kickStandButton = 234;
        [ActionIdProperty(typeof(RewiredActions))]
        public int RearBrake = 232;
        
        /// <summary>
        /// These fields hold the last values read by GetIgnitionBlocked.
        /// </summary>
        [Header("Debug inputs")]
        [SerializeField]
        private bool _killSwitchState;
        [SerializeField]
        private bool _kickStandState;

        [SerializeField]
        private bool _rearBrakeState;
        [SerializeField]
        private IgnitionState _keyStatus;
        [SerializeField]
        private bool _isBlocked;

        private IGearbox gearbox;

        public override void Init(VehicleDynamics.IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v,inputService);
            gearbox = v.GetInteriorComponent<IGearbox>();
        }

        public override void FixedUpdate()
        {
            _isBlocked = GetIgnitionBlocked();
            ignitionController.SetBlocked(_isBlocked);
            _keyStatus = GetKeyStatus();
            ignitionController.SetKeyStatus(_keyStatus);

        }

        /// <summary>
        /// Each condition assigns the button state to its debug field and then tests it. Because
        /// the method returns early, the later fields keep their old values when an earlier
        /// condition blocks.
        /// </summary>
        private bool GetIgnitionBlocked()
        {
            if (_killSwitchState = inputService.GetButton(killSwitchButton))
            {
                return true;
            }
            
            if (_kickStandState = inputService.GetButton(kickStandButton))
            {
                return true;
            }

            // With any key status other than O, the rear brake has to be held; otherwise ignition
            // is blocked.
            if (!(_rearBrakeState = inputService.GetButton(RearBrake))&&GetKeyStatus() != IgnitionState.O)
            {
                return true;
            }

            return false;
        }
    }
}
