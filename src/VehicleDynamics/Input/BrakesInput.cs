/*
 * Each frame reads the configured brake axis, scales it with Utils.Float2ODBII and writes it to
 * the brake slot of the vehicle's input channel; an axis of 0.5 becomes 5000.
 */
using System;
using TellaDor.Services;
using VehiclePhysics;

namespace VehicleDynamics.Input
{
    /// <summary>
    /// Brake pedal axis written to the vehicle's input channel each frame.
    /// </summary>
    [Serializable]
    public class BrakesInput : BaseInputModule
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int brakeAxis = RewiredActions.Brake;

        public override void Update()
        {
            SetBrake();
        }

        protected virtual void SetBrake()
        {
            SetValue(InputData.Brake, Utils.Float2ODBII(inputService.GetAxis(brakeAxis)));
        }

        /// <summary>
        /// Needs Init to have run first, since it goes through vehicle.
        /// </summary>
        protected void SetValue(int inputDataId, int value)
        {
            vehicle.VehicleBase.data.Set(Channel.Input, inputDataId, value);
        }
    }
}
