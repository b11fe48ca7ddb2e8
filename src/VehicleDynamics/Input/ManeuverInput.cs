/*
 * Passes one maneuver axis to the vehicle's maneuver controller on each Update. The controller is
 * found once in Init, so Init has to come first.
 */
using System;
using Rewired;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class ManeuverInput : BaseInputModule
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int maneuverId = 235;


        private IManeuver maneuverController;


        public override void Init(IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v, inputService);
            maneuverController = v.GetInteriorComponent<IManeuver>();
        }

        public override void Update()
        {
            float maneuver = inputService.GetAxis(maneuverId);
            maneuverController.SetInput(maneuver);
        }

    }
}
