using VehicleDynamics;

namespace VehiclePhysics.InputType
{
    /// <summary>
    /// RG31 ignition: both batteries give power; the key gives contact and the ignition button
    /// starts the engine.
    /// </summary>
    public class MilitaryRG31IgnitionControllerComponent : IgnitionControllerComponent
    {
        private bool battery1Enabled;
        private bool battery2Enabled;
        private bool keyActive;
        private bool ignition;

        public bool Battery1Enabled { set { battery1Enabled = value; Apply(); } }
        public bool Battery2Enabled { set { battery2Enabled = value; Apply(); } }
        public bool KeyActive { set { keyActive = value; Apply(); } }
        public bool Ignition { set { ignition = value; Apply(); } }

        private void Apply()
        {
            bool powered = battery1Enabled && battery2Enabled;
            SetBlocked(!powered);
            SetKeyStatus(!powered || !keyActive ? IgnitionState.O : ignition ? IgnitionState.II : IgnitionState.I);
        }
    }
}
