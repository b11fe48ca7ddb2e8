using System;
using TellaDor.Services;

namespace VehicleDynamics.Input
{
    /// <summary>
    /// Base of the ignition modules: reads the key buttons and holds the ignition controller.
    /// </summary>
    [Serializable]
    public abstract class VehicleKeyInput : BaseInputModule
    {
        [ActionIdProperty(typeof(RewiredActions))]
        public int key1Button = RewiredActions.Key1;
        [ActionIdProperty(typeof(RewiredActions))]
        public int key2Button = RewiredActions.Key2;

        protected IIgnitionController ignitionController;

        protected bool Key1IsPressed => inputService.GetButton(key1Button);
        protected bool Key2IsPressed => inputService.GetButton(key2Button);

        public override void Init(IVehicle v, IInputService inputService)
        {
            base.Init(v, inputService);
            ignitionController = v.GetInteriorComponent<IIgnitionController>();
        }

        /// <summary>
        /// Key 2 turns it to start (II), key 1 alone to contact (I), neither leaves it at O.
        /// </summary>
        protected IgnitionState GetKeyStatus()
        {
            if (Key2IsPressed)
            {
                return IgnitionState.II;
            }
            return Key1IsPressed ? IgnitionState.I : IgnitionState.O;
        }
    }
}
