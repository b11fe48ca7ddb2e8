/*
 * Turns an excavator's start-blocking controls into ignition-failure causes on the component once
 * per Update. Holding the skip button clears the accelerator, auto-idle and hydraulics causes
 * together. Otherwise each cause is set from live input: the hand accelerator axis, the
 * idling-mode button, and the stick-lock button combined with movement on any of six stick or
 * pedal axes.
 */
using System;
using Rewired;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class IgnitionBlocketInput : VehicleComponentInput<VehicleDynamics.IExcavatorIgnitionFailure>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int handAcceleratorInput = 492;
        [ActionIdProperty(typeof(RewiredActions))]
        public int IdlingModeInput = 500;
        [ActionIdProperty(typeof(RewiredActions))]
        public int BlockSticksInputId = 501;
        [ActionIdProperty(typeof(RewiredActions))]
        public int SkipIgnitionBlockInputId = 502;
        [ActionIdProperty(typeof(RewiredActions))]
        public int StickBoomInputId = 252;
        [ActionIdProperty(typeof(RewiredActions))]
        public int StickArmInputId = 257;
        [ActionIdProperty(typeof(RewiredActions))]
        public int StickBucketInputId = 253;
        [ActionIdProperty(typeof(RewiredActions))]
        public int StickSwingInputId = 258;

        [ActionIdProperty(typeof(RewiredActions))]
        public int StickOpenBucketInputId = 503;
        [ActionIdProperty(typeof(RewiredActions))]
        public int StickCloseBucketInputId = 504;
        /// <summary>
        /// All three causes are rewritten on every call, so a cause is never left stale from an
        /// earlier frame.
        /// </summary>
        public override void Update()
        {
                if (inputService.GetButton(SkipIgnitionBlockInputId))
                {
                    // The three causes are cleared in one frame, so with skip held the inputs read
                    // in the else branch have no effect.
                    component.SetIgnitionFailure(VehicleDynamics.ExcavatorIgnitionFailure.Cause.EnabledAccelerator, false);
                    component.SetIgnitionFailure(VehicleDynamics.ExcavatorIgnitionFailure.Cause.EnabledAutoIdle, false);
                    component.SetIgnitionFailure(VehicleDynamics.ExcavatorIgnitionFailure.Cause.UnlockedHydraulics, false);
                }
                else
                {
                    // The cause becomes active from 0.1 upward, and the raw axis value is passed
                    // along as well; for example, 0.05 gives false and 0.1 gives true.
                    component.SetIgnitionFailure(VehicleDynamics.ExcavatorIgnitionFailure.Cause.EnabledAccelerator, inputService.GetAxis(handAcceleratorInput) >= 0.1f, inputService.GetAxis(handAcceleratorInput));
                    component.SetIgnitionFailure(VehicleDynamics.ExcavatorIgnitionFailure.Cause.EnabledAutoIdle, inputService.GetButton(IdlingModeInput));
                    // Hydraulics count as unlocked when the lock button is not held, or when it is
                    // held but a stick or pedal is still moved past the dead zone.
                    component.SetIgnitionFailure(VehicleDynamics.ExcavatorIgnitionFailure.Cause.UnlockedHydraulics, !inputService.GetButton(BlockSticksInputId) || AnyStickOrPedalPressed());
                }

        }

        /// <summary>
        /// Math.Abs makes the 0.1 dead zone apply in both directions, so -0.3 on the swing axis
        /// counts as pressed the same as 0.3.
        /// </summary>
        private bool AnyStickOrPedalPressed()
        {            
            return Math.Abs(inputService.GetAxis(StickBoomInputId)) > 0.1f ||
                   Math.Abs(inputService.GetAxis(StickArmInputId)) > 0.1f ||
                   Math.Abs(inputService.GetAxis(StickBucketInputId)) > 0.1f ||
                   Math.Abs(inputService.GetAxis(StickSwingInputId)) > 0.1f ||
                   Math.Abs(inputService.GetAxis(StickOpenBucketInputId)) > 0.1f||
                   Math.Abs(inputService.GetAxis(StickCloseBucketInputId)) > 0.1f;
        }
    }
}
