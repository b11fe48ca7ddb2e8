/*
 * Records which ignition-blocking causes are set on the excavator and a number stored with each.
 * Both are keyed by Cause and change together through SetIgnitionFailure.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VehicleDynamics
{
    /// <summary>
    /// Holds which causes keep the excavator from starting.
    /// </summary>
    public class ExcavatorIgnitionFailure : MonoBehaviour, IExcavatorIgnitionFailure
    {
        public enum Cause
        {
            EnabledAccelerator,
            EnabledAutoIdle,
            UnlockedHydraulics
        }

        private readonly HashSet<Cause> causes = new HashSet<Cause>();
        private readonly Dictionary<Cause, float> values = new Dictionary<Cause, float>();

        public bool IsCauseActive(Cause cause) => causes.Contains(cause);

        public float GetValue(Cause cause) => values.TryGetValue(cause, out float v) ? v : 0f;

        public void SetIgnitionFailure(Cause cause, bool failing, float value = 0f)
        {
            if (failing)
            {
                causes.Add(cause);
            }
            else
            {
                causes.Remove(cause);
            }
            // The value is stored whether the cause is set or cleared. For example,
            // SetIgnitionFailure(EnabledAutoIdle, false, 3f) makes the cause inactive, yet
            // GetValue returns 3.
            values[cause] = value;
        }
    }
}
