using UnityEngine;

namespace VehicleDynamics
{
    public static class Utils
    {
        /// <summary>
        /// A 0..1 value as the integer the vehicle data channels take (x10000).
        /// </summary>
        public static int Float2ODBII(float value)
        {
            return Mathf.RoundToInt(value * 10000f);
        }
    }
}
