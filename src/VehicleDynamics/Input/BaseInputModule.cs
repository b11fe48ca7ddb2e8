using System;
using TellaDor.Services;

namespace VehicleDynamics.Input
{
    /// <summary>
    /// A vehicle input module: initialised by its vehicle with the input service, then updated
    /// each frame and physics step until disposed.
    /// </summary>
    [Serializable]
    public abstract class BaseInputModule : IDisposable
    {
        protected IVehicle vehicle;
        protected IInputService inputService;

        public virtual void Init(IVehicle v, IInputService inputService)
        {
            vehicle = v;
            this.inputService = inputService;
        }

        public virtual void Update()
        {
        }

        public virtual void FixedUpdate()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
