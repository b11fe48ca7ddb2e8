using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    /// <summary>
    /// Keeps the lean sources; the steer input goes to the vehicle's Steer input (x10000).
    /// </summary>
    public class MotorcycleLeanComponent : VehicleDataComponent, IMotorcycleLean
    {
        private float steerInput;

        public float LeanBasedOnSeatSensors { get; set; }

        public float LeanBasedOnInclinometer { get; set; }

        public float SteerInput
        {
            get => steerInput;
            set
            {
                steerInput = value;
                SetData(Channel.Input, InputData.Steer, Utils.Float2ODBII(value));
            }
        }
    }
}
