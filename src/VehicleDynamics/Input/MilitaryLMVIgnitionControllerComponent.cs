using VehicleDynamics;

namespace VehiclePhysics.InputType
{
    /// <summary>
    /// LMV ignition: without the TGC master there is no power; the key gives contact and the
    /// ignition button starts the engine.
    /// </summary>
    public class MilitaryLMVIgnitionControllerComponent : IgnitionControllerComponent
    {
        private bool keyInputState;
        private bool tgcEnabled;
        private bool ignition;

        public bool KeyInputState { set { keyInputState = value; Apply(); } }
        public bool TgcEnabled { set { tgcEnabled = value; Apply(); } }
        public bool Ignition { set { ignition = value; Apply(); } }

        private void Apply()
        {
            SetBlocked(!tgcEnabled);
            SetKeyStatus(!tgcEnabled || !keyInputState ? IgnitionState.O : ignition ? IgnitionState.II : IgnitionState.I);
        }
    }
}
