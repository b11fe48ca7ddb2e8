/*
 * Passes the front and rear brake axes to the vehicle brakes separately on each physics step. It
 * also contains a helper that splits the rear lever's input between the rear and front brakes.
 */
using System;
using VehiclePhysics;
using VehicleDynamics;
using Rewired;
using UnityEngine;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class MotorcycleBrakesInput : VehicleComponentInput<IVehicleBrakes>
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int frontBrakeId = 231;
        [ActionIdProperty(typeof(RewiredActions))]
        public int rearBrakeId = 232;

        [Range(0, 1), SerializeField] 
        private float nRearBrakePercent;

        /// <inheritdoc />
        public override void FixedUpdate()
        {
            // Each brake gets its own raw axis value, with no mixing between them.
            SetFrontBrake();
            SetRearBrake();


          
        }

        private void SetFrontBrake()
        {
          
            float nvalue = inputService.GetAxis(frontBrakeId);
            component.SetFrontBrakeInput(nvalue);
        }

        private void SetRearBrake()
        {
           
            float nvalue = inputService.GetAxis(rearBrakeId);
            component.SetRearBrakeInput(nvalue);
        }

        /// <summary>
        /// The parameter hides the serialized field of the same name, so the split uses the value
        /// the caller passes in. Example: percent 0.7 with the rear axis at 0.5 gives 0.35 to the
        /// rear, and 0.15 is added to the front axis value.
        /// </summary>
        private void RearBrakingDistribution(float nRearBrakePercent)
        {
            float nRearBrakeAxis = inputService.GetAxis(rearBrakeId);
            float nFrontBrakePercent = 1 - nRearBrakePercent;

            float delta = nRearBrakeAxis * nFrontBrakePercent;

            float nRearBrake = nRearBrakeAxis * nRearBrakePercent;
            component.SetFrontBrakeInput(inputService.GetAxis(frontBrakeId) + delta);
            component.SetRearBrakeInput(nRearBrake);
        }
    }
}
