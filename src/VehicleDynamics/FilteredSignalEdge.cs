using System;
using UnityEngine;

namespace VehicleDynamics
{
    /// <summary>
    /// Debounced signal: a new input state must hold for its filter time before the value changes.
    /// OnHigh fires on the filtered rising edge.
    /// </summary>
    public class FilteredSignalEdge
    {
        private readonly Func<bool> signal;
        private readonly float timeToHigh;
        private readonly float timeToLow;
        private float timer;

        public bool Value { get; private set; }

        public event Action OnHigh;

        public FilteredSignalEdge(float filterTime) : this(null, filterTime, filterTime)
        {
        }

        public FilteredSignalEdge(Func<bool> signal, float timeToHigh, float timeToLow)
        {
            this.signal = signal;
            this.timeToHigh = timeToHigh;
            this.timeToLow = timeToLow;
        }

        public void Update()
        {
            bool input = signal();
            if (input == Value)
            {
                timer = 0;
                return;
            }

            timer += Time.deltaTime;
            if (timer >= (input ? timeToHigh : timeToLow))
            {
                timer = 0;
                Value = input;
                if (Value && OnHigh != null)
                    OnHigh();
            }
        }
    }
}
