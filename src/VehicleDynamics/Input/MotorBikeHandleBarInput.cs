/*
 * Passes one steering axis to the motorcycle lean controller's SteerInput on each physics step.
 * The controller is found once in Init.
 */
using System;
using Rewired;
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics.Input
{
    [Serializable]
    public class MotorBikeHandleBarInput : BaseInputModule
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int inputActionId;
        [ConstPopup(typeof(InputData))] public int axisId;

        private IMotorcycleLean _leanController;

        public override void Init(VehicleDynamics.IVehicle v, TellaDor.Services.IInputService inputService)
        {
            base.Init(v, inputService);
            _leanController = v.GetInteriorComponent<IMotorcycleLean>();
        }

        /// <summary>
        /// Runs at the physics rate, so the steer value changes in step with the simulation.
        /// </summary>
        public override void FixedUpdate()
        {
            float input = inputService.GetAxis(inputActionId);

            _leanController.SteerInput = input;
        }
    }
}
