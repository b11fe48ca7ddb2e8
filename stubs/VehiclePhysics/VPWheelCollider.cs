// Stand-in for the vehicle physics engine's wheel collider: the wheel values the host sets.
using UnityEngine;

namespace VehiclePhysics
{
    public class VPWheelCollider : MonoBehaviour
    {
        public float radius = 0.3f;
        public float steerAngle;
    }
}
