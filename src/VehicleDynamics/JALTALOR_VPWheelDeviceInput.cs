namespace VehiclePhysics
{
    /// <summary>
    /// Steering wheel device input; its settings can come from a settings file.
    /// </summary>
    public class JALTALOR_VPWheelDeviceInput : VehicleBehaviour
    {
        public float degreesOfRotation = 900f;
        public float forceFeedbackGain = 1f;
    }
}
