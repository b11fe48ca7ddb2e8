/*
 * Passes a rigid-frame hauler's load/dump brake and parking brake buttons, plus separate service
 * and retarder axes, to the brakes component on each Update. It then calls the component's Update
 * in the same frame.
 */
using System;
using Rewired;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class RigidFrameHaulerBrakesInput : VehicleComponentInput<IRigidFrameHaulerBrakes>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int loadingBrakeID = 498;
        [ActionIdProperty(typeof(RewiredActions))]
        public int parkingBrakeID = 29;
        /// <summary>
        /// Has no default, so it is 0 until it is assigned in the inspector.
        /// </summary>
        [ActionIdProperty(typeof(RewiredActions))]
        public int serviceBrakeID;
        [ActionIdProperty(typeof(RewiredActions))]
        public int retarderPedalID= 499;

        public override void Update()
        {
            component.SetLoadDumpBrake(inputService.GetButton(loadingBrakeID));
            component.SetParkingBrake(inputService.GetButton(parkingBrakeID));
            component.SetServiceBrake(inputService.GetAxis(serviceBrakeID));
            component.SetRetarderBrake(inputService.GetAxis(retarderPedalID));           
            // Runs after all four inputs are set, so the component works from this frame's values.
            component.Update();
        }
    }
}
