// Stand-in for the vehicle physics engine's add-on components: telemetry display switch, camera target,
// inertia matching and the excavator control; they only hold their values.
using UnityEngine;

namespace VehiclePhysics
{
    public class VPTelemetry : VehicleBehaviour
    {
        public bool showTelemetry;
    }

    public class VPCameraController : MonoBehaviour
    {
        public Transform target;
    }
}

namespace VehiclePhysics.Utility
{
    public class MatchInertia : MonoBehaviour
    {
        public Rigidbody otherRigidbody;
        public float matchInertiaFactor = 1.0f;
    }
}

namespace VehiclePhysics.Specialized
{
    public class ExcavatorControl : VehicleBehaviour
    {
        public float sideshiftInput;
    }
}
