/*
 * Decides each physics step whether a motorbike's ignition is blocked, then passes that result and
 * the key status to the ignition controller. A serialized list of blocker entries chooses which
 * conditions apply; Init reads the list once into per-blocker flags, and only blockers present in
 * the list are checked. Each check rewrites the isBlocking flag on its entry from the gearbox or a
 * button. Ignition is blocked while any entry is blocking, but never while the engine is running.
 */
using System;
using System.Collections.Generic;
using Rewired;
using TellaDor.Services;
using UnityEngine;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class IgnitionMotorbikeInput : VehicleKeyInput
    {
        /// <summary>
        /// One entry in the serialized list, pairing a condition with its current blocking state.
        /// </summary>
        [Serializable]
        public class BlockerItem
        {
            public Blocker blocker;
            public bool isBlocking;

            public void SetIsBlocking(bool value)
            {
                isBlocking = value;
            }
        }

        public enum Blocker
        {
            GEAR,
            KEY,
            KILLSWITCH,
            KICKSTAND,
            REARBRAKE,
            L_KICKSTAND,
            R_KICKSTAND
        }
        [ActionIdProperty(typeof(RewiredActions))]
        public int killSwitchButton = 233;
        [ActionIdProperty(typeof(RewiredActions))]
        public int kickStandButton = 234;

        [ActionIdProperty(typeof(RewiredActions))]
        public int RearBrake= 232;

        /// <summary>
        /// Set up in the inspector. Find and Exists match on the blocker value, so only the first
        /// entry for a blocker is updated when it appears twice.
        /// </summary>
        [SerializeField]
        private List<BlockerItem> Blockers;
        /// <summary>
        /// These flags are filled in once from Blockers during Init and skip checks for conditions
        /// the list does not contain.
        /// </summary>
        private bool isGearBlock;
        private bool isKeyBlock;
        private bool isKillSwitchBlock;
        private bool isKickStandBlock;
        private bool isRearBrakeBlock;
        /// <summary>
        /// The following fields mirror the last values read, so they can be watched in the
        /// inspector.
        /// </summary>
        [Header("Debug inputs")]
        [SerializeField]
        private bool _isKillSwitchOn;
        [SerializeField]
        private bool _isKickStandOn;

        [SerializeField]
        private bool _isRearBrakeOn;
        [SerializeField]
        private bool _isKey1Pressed;

        
        [SerializeField]
        private bool _isBlocked;
        [SerializeField]
        private IgnitionState _keyStatus;

       
        private IGearbox gearbox;
        private IEngine engine;

        public override void Init(IVehicle v, IInputService inputService)
        {
            base.Init(v, inputService);
            // The gearbox and engine are looked up once here and are read on every FixedUpdate.
            gearbox = v.GetInteriorComponent<IGearbox>();
            engine = v.GetInteriorComponent<IEngine>();
            InitBlockersValue();
        }

        private void InitBlockersValue()
        {
            // An empty list leaves all flags false, so no check runs and GetIgnitionBlocked finds
            // nothing blocking.
            if (Blockers.Count < 1)
            {
                return;
            }

            isGearBlock = Blockers.Exists(x => x.blocker.Equals(Blocker.GEAR));
            isKeyBlock = Blockers.Exists(x => x.blocker.Equals(Blocker.KEY));
            isKillSwitchBlock = Blockers.Exists(x => x.blocker.Equals(Blocker.KILLSWITCH));
            isKickStandBlock = Blockers.Exists(x => x.blocker.Equals(Blocker.KICKSTAND));
            isRearBrakeBlock = Blockers.Exists(x => x.blocker.Equals(Blocker.REARBRAKE));
        }
       

        /// <summary>
        /// The checks update the entries first, and GetIgnitionBlocked then reads the states they
        /// just wrote.
        /// </summary>
        public override void FixedUpdate()
        {          
            CheckGear();          
            CheckKey();
            CheckRearBrake();
            CheckKillSwitch();
            CheckKickstands();

            _isBlocked = GetIgnitionBlocked();
                     
            ignitionController.SetBlocked(_isBlocked);
            _keyStatus = GetKeyStatus();
            ignitionController.SetKeyStatus(_keyStatus);
        }

        /// <summary>
        /// Once the engine is running, the result is false even if, for example, the rear brake is
        /// let go.
        /// </summary>
        private bool GetIgnitionBlocked()
        {       
            return Blockers.Exists(x=>x.isBlocking) && !IsRunning();          
        }

        private bool IsRunning()
        {
            return engine.IsWorking() && !engine.IsStalled();
        }
        private void CheckGear()
        {
            if(!isGearBlock)
            {
                return;
            }
            // With no gearbox, or an automatic one, the gear condition is cleared and never
            // blocks.
            if (gearbox.IsNull() || gearbox.IsAutomatic())
            {
                Blockers.Find(x => x.blocker.Equals(Blocker.GEAR)).SetIsBlocking(false);
                return;
            }
            int gear = gearbox.Gear();
            // Only neutral lets the bike start; for example, gear 2 sets the entry to blocking and
            // gear 0 clears it.
            Blockers.Find(x => x.blocker.Equals(Blocker.GEAR)).SetIsBlocking(gear != 0);
        }
        private void CheckRearBrake()
        {
            if(!isRearBrakeBlock)
            {
                return;
            }
            _isRearBrakeOn = inputService.GetButton(RearBrake);
            // The logic is inverted, so the rear brake has to be held for this condition to clear.
            Blockers.Find(x => x.blocker.Equals(Blocker.REARBRAKE)).SetIsBlocking(!_isRearBrakeOn);
        }
        private void CheckKillSwitch()
        {
            if(!isKillSwitchBlock)
            {
                return;
            }
            _isKillSwitchOn = inputService.GetButton(killSwitchButton);          
            // A pressed kill switch blocks the ignition.
            Blockers.Find(x => x.blocker.Equals(Blocker.KILLSWITCH)).SetIsBlocking(_isKillSwitchOn);
        }
        private void CheckKey()
        {
            if(!isKeyBlock)
            {
                return;
            }
            _isKey1Pressed = Key1IsPressed;
            // Blocks until Key1IsPressed reports the key as pressed.
            Blockers.Find(x => x.blocker.Equals(Blocker.KEY)).SetIsBlocking(!_isKey1Pressed);
        }
        private void CheckKickstands()
        {
            if(!isKickStandBlock)
            {
                return;
            }
            _isKickStandOn = inputService.GetButton(kickStandButton);          
            // A pressed kickstand button blocks the ignition.
            Blockers.Find(x => x.blocker.Equals(Blocker.KICKSTAND)).SetIsBlocking(_isKickStandOn);
        }
    }
}
