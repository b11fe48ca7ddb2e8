using System;

namespace TellaDor.Services
{
    /// <summary>
    /// Passes each new driver target (such as a pedal range) to the listeners.
    /// </summary>
    public class DriverTargetService : IDriverTargetService
    {
        public enum TargetKey
        {
            Accelerator,
            Clutch,
            Brake
        }

        public event Action<TargetKey, ITargetValue> OnTargetChange;

        public void SetTarget(TargetKey key, ITargetValue value)
        {
            OnTargetChange?.Invoke(key, value);
        }
    }
}
