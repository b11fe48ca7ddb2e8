using VehiclePhysics;

namespace VehicleDynamics
{
    public class VehicleInputComponent : VehicleDataComponent, IVehicleInput
    {
        public float Throttle() => GetData(Channel.Input, InputData.Throttle) / 10000f;

        /// <summary>
        /// The hidden brake holds the vehicle through the handbrake input.
        /// </summary>
        public void SetHiddenBrake(float value)
        {
            SetData(Channel.Input, InputData.Handbrake, Utils.Float2ODBII(value));
        }
    }
}
