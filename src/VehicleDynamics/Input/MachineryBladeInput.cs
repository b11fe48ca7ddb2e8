/*
 * Passes blade lift and tilt axes to the blade component on each Update. While the blocking button
 * is held, both are sent as 0.
 */
using System;
using TellaDor.Services;
using UnityEngine;
using VehicleDynamics;
using Rewired;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class MachineryBladeInput: VehicleComponentInput<IMachineryBlade>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int liftInputId = 294;
        [ActionIdProperty(typeof(RewiredActions))]
        public int tiltInputId = 295;
        [ActionIdProperty(typeof(RewiredActions))]
        public int blockingInputsId = 539;

        /// <inheritdoc />
        public override void Update()
        {
            // The axes are read even while blocked, but a held blocking button replaces both with
            // 0.
            bool blocked = inputService.GetButton(blockingInputsId);
            float lift = inputService.GetAxis(liftInputId);
            float tilt = inputService.GetAxis(tiltInputId);
            component.SetLiftInput(blocked ? 0 : lift);
            component.SetTiltInput(blocked ? 0 : tilt);
        }
    }
}
