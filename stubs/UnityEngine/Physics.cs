// Stand-in for UnityEngine's physics types (the engine is not available here): values are kept, forces recorded, nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotationZ = 64
    }

    // A force (at a world position) or a torque (in the body's axes) handed to a Rigidbody since the last physics step began.
    public struct AppliedForce
    {
        public bool relativeTorque;
        public Vector3 value;
        public Vector3 position;
        public ForceMode mode;
    }

    public class Rigidbody : Component
    {
        public readonly List<AppliedForce> appliedForces = new List<AppliedForce>();

        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 inertiaTensor { get; set; } = Vector3.one;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            appliedForces.Add(new AppliedForce { value = force, position = position, mode = mode });
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            appliedForces.Add(new AppliedForce { relativeTorque = true, value = torque, mode = mode });
        }

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }
    }

    public class PhysicMaterial : Object { }

    public static class Physics
    {
        public static bool queriesHitTriggers { get; set; } = true;
    }
}
