/*
 * Passes ripper lift and tilt axes to the ripper component on each Update. While the blocking
 * button is held, both are sent as 0 and the component's InputsBlocked flag is set.
 */
using System;
using Rewired;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class RipperInput : VehicleComponentInput<IRipper>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int liftInputId= 292;
        [ActionIdProperty(typeof(RewiredActions))]
        public int tiltInputId = 293;
        [ActionIdProperty(typeof(RewiredActions))]
        public int blockingInputsId = 539;
      
        

        /// <inheritdoc />
        public override void Update()
        {
            bool blocked = inputService.GetButton(blockingInputsId);
            float lift = inputService.GetAxis(liftInputId);
            float tilt = inputService.GetAxis(tiltInputId);
            // Unlike the zeroed values below, this flag lets the component know the inputs are
            // blocked.
            component.InputsBlocked = blocked;
            component.SetLiftInput(blocked ? 0 : lift);
            component.SetTiltInput(blocked ? 0 : tilt);
        }
    }
}
