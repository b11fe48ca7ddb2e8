using VehiclePhysics;

namespace VehicleDynamics
{
    /// <summary>
    /// Front brake to the Brake input and rear brake to the Handbrake input, as the rig does.
    /// </summary>
    public class MotorcycleBrakesComponent : VehicleDataComponent, IVehicleBrakes
    {
        public void SetFrontBrakeInput(float value)
        {
            SetData(Channel.Input, InputData.Brake, Utils.Float2ODBII(value));
        }

        public void SetRearBrakeInput(float value)
        {
            SetData(Channel.Input, InputData.Handbrake, Utils.Float2ODBII(value));
        }
    }
}
