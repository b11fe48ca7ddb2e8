using UnityEngine;

namespace VehicleDynamics
{
    public static class QuaternionUtils
    {
        /// <summary>
        /// Roll (rotation about the forward axis) in radians, -PI..PI, in the engine's Z-X-Y
        /// Euler order.
        /// </summary>
        public static float GetRoll(Quaternion q)
        {
            return Mathf.Atan2(2f * (q.x * q.y + q.w * q.z), 1f - 2f * (q.x * q.x + q.z * q.z));
        }
    }
}
