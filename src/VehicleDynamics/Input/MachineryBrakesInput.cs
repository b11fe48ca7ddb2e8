/*
 * Adds an automatic hold to the base brakes input for machinery. When the brake pedal is nearly
 * released and the machine is almost stopped, it applies full brake and the hidden brake. This
 * happens only if the throttle is released or the automatic gear is in neutral. Otherwise the
 * pedal value passes through unchanged, and the result is converted by Utils.Float2ODBII before
 * being stored.
 */
using System;
using TellaDor.Services;
using UnityEngine;
using VehiclePhysics;
using static VehiclePhysics.Gearbox;
using VehicleDynamics;
using GearboxEnumUtils = VehicleDynamics.GearboxEnumUtils;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class MachineryBrakesInput : BrakesInput
    {
        /// <summary>
        /// The pedal counts as released at or below this value, and the throttle counts as released
        /// below its own value.
        /// </summary>
        [SerializeField, Range(0, 1)] private float brakePedalThreshold = 0.05f;
        [SerializeField, Range(0, 1)] private float throttlePedalThreshold = 0.1f;
        /// <summary>
        /// Compared with the rigidbody speed in metres per second.
        /// </summary>
        [SerializeField] private float minSpeed = 1;

        private IVehicleInput vehicleInput;
        private IVehicleRigidbody rb;
        private IGearbox gearbox;

        /// <inheritdoc />
        public override void Init(IVehicle v, IInputService inputService)
        {
            base.Init(v, inputService);
            vehicleInput = v.GetInteriorComponent<IVehicleInput>();
            rb = v.GetInteriorComponent<IVehicleRigidbody>();
            gearbox = v.GetInteriorComponent<IGearbox>();
        }

        /// <summary>
        /// Example: brake 0.02, throttle 0 and speed 0.4 give brake 1 and hidden brake 1. With
        /// brake 0.3 the hold is skipped and the hidden brake is 0.
        /// </summary>
        protected override void SetBrake()
        {
            float brake = inputService.GetAxis(brakeAxis);
            float handbrakeValue = 0;

            if (brake <= brakePedalThreshold)
            {
                var isThrottleReleased = vehicleInput.Throttle() < throttlePedalThreshold;

                var isSpeedLow = rb.SpeedInMeterPerSecond() < minSpeed;

                // The gearbox's automatic mode is converted to VehiclePhysics AutomaticGear so it
                // can be compared with N.
                var isGearNeutral = GearboxEnumUtils.ToVPAutomaticGear(gearbox.GetAutomaticMode()) == AutomaticGear.N;

                if ((isThrottleReleased || isGearNeutral) && isSpeedLow)
                {
                    brake = 1.0f;
                    handbrakeValue = 1;
                }
            }

            int value = Utils.Float2ODBII(brake);
            // The hidden brake is written on every call, so it drops back to 0 as soon as the hold
            // condition no longer holds.
            vehicleInput.SetHiddenBrake(handbrakeValue);
            // InputData.Brake takes the brake value after conversion to an integer.
            SetValue(InputData.Brake, value);
        }
    }
}
