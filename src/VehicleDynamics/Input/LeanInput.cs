/*
 * Passes two lean axes, one from seat sensors and one from an inclinometer, to the motorcycle lean
 * controller on each Update. The controller is looked up once in Init, so Init has to run before
 * Update.
 */
using System;
using Rewired;
using VehicleDynamics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class LeanInput : BaseInputModule
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int leanBasedOnSeatSensorsId = 230;
        [ActionIdProperty(typeof(RewiredActions))]
        public int leanBasedOnInclinometerId = 395;

        private IMotorcycleLean leanController;

        public override void Init(IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v, inputService);
            leanController = v.GetInteriorComponent<IMotorcycleLean>();

        }
        public override void Update()
        {
            // The raw axis values are passed on without any clamping or dead zone.
            float leanBasedOnSeatSensors =inputService.GetAxis(leanBasedOnSeatSensorsId) ;
            leanController.LeanBasedOnSeatSensors = leanBasedOnSeatSensors;
            float leanBasedOnInclinometer = inputService.GetAxis(leanBasedOnInclinometerId);
            leanController.LeanBasedOnInclinometer = leanBasedOnInclinometer;

       }
    }
}
