using System;
using UnityEngine;

namespace TellaDor.Component
{
    /// <summary>
    /// Limits both components of a Vector2 field to min..max; standarizeX keeps x at or below y.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class Vector2RangeAttribute : PropertyAttribute
    {
        public float Min { get; }
        public float Max { get; }
        public bool StandarizeX { get; }

        public Vector2RangeAttribute(float min, float max, bool standarizeX = false)
        {
            Min = min;
            Max = max;
            StandarizeX = standarizeX;
        }
    }
}
