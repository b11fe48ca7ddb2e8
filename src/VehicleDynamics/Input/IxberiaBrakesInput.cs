/*
 * Reads the load/dump brake and parking brake buttons and one combined retarder-and-service brake
 * axis for a rigid-frame hauler's brakes, then calls the component's Update in the same frame.
 */
using System;
using Rewired;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class IxberiaBrakesInput : VehicleComponentInput<VehicleDynamics.IRigidFrameHaulerBrakes>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int loadingBrakeID= 498;
        [ActionIdProperty(typeof(RewiredActions))]
        public int parkingBrakeID = 29;
        [ActionIdProperty(typeof(RewiredActions))]
        public int retarderAndServiceBrakeID;

        public override void Update()
        {
            component.SetLoadDumpBrake(inputService.GetButton(loadingBrakeID));
            component.SetParkingBrake(inputService.GetButton(parkingBrakeID));
            component.SetRetarderAndServiceBrake(inputService.GetAxis(retarderAndServiceBrakeID));
          
            // This runs after all three inputs are set, so the component's update uses this
            // frame's values.
            component.Update();
        }
    }
}
