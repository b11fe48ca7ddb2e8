/*
 * Passes one steering axis to the SMB_Adv handlebar controller's SteerInput on each physics step.
 * The controller is looked up once in Init, so Init has to run first.
 */
using System;
using SMB_Adv.Dynamics;
using VehiclePhysics;
using VehicleDynamics;
using Rewired;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class MotorcycleHandlebarInput : BaseInputModule
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int inputActionId;
        [ConstPopup(typeof(InputData))] public int axisId;

        private IHandlebarController _handlebarController;

        public override void Init(VehicleDynamics.IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v, inputService);
            _handlebarController = v.GetInteriorComponent<SMB_Adv.Dynamics.IHandlebarController>();
        }

        public override void FixedUpdate()
        {
            // The raw axis value is written directly, with no dead zone or scaling.
            float input = inputService.GetAxis(inputActionId);

            _handlebarController.SteerInput = input;
        }
    }
}
