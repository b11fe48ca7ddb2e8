// Stand-in for the vehicle physics engine's two-wheeler controller: the settings and state that callers read
// and write, holding one wheel state per wheel (0 front, 1 rear); nothing is simulated.
namespace VehiclePhysics
{
    public class VPTwoWheelController : VehicleBase
    {
        public float maxSteerAngle = 35.0f;
        public bool autoEquilibrium = true;
        public bool forceKeepVertical = true;
        public Engine.Settings engine = new Engine.Settings();
        public Brakes.Settings brakes = new Brakes.Settings();
        public Gearbox.Settings gearbox = new Gearbox.Settings();

        public VPTwoWheelController()
        {
            wheelState = new[] { new WheelState(), new WheelState() };
        }
    }
}
