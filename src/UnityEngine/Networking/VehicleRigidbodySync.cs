/*
 * Keeps a rigidbody's pose and velocities in step across the network. OnSerialize writes position,
 * rotation, velocity and angular velocity in that order. OnDeserialize reads the same four values
 * back and applies them unless this side holds authority past the initial state.
 */
namespace UnityEngine.Networking
{
    /// <summary>
    /// Syncs a rigidbody over the network: the authority writes its pose and velocities, the
    /// other side applies what it reads.
    /// </summary>
    public class VehicleRigidbodySync : NetworkBehaviour
    {
        protected Rigidbody m_RigidBody3D;
        protected Vector3 m_PrevPosition;
        protected Quaternion m_PrevRotation;
        protected Vector3 m_PrevVelocity;
        protected NetworkWriter m_LocalTransformWriter;

        protected virtual void Awake()
        {
            // The rigidbody is cached once here; if there is none, both serialize paths skip it.
            m_RigidBody3D = GetComponent<Rigidbody>();
            m_PrevPosition = transform.position;
            m_PrevRotation = transform.rotation;
            m_PrevVelocity = Vector3.zero;

            if (localPlayerAuthority)
            {
                m_LocalTransformWriter = new NetworkWriter();
            }
        }

        /// <summary>
        /// Returning false reports that nothing was written when no rigidbody is cached.
        /// </summary>
        public override bool OnSerialize(NetworkWriter writer, bool initialState)
        {
            if (m_RigidBody3D == null)
            {
                return false;
            }
            writer.Write(m_RigidBody3D.position);
            writer.Write(m_RigidBody3D.rotation);
            writer.Write(m_RigidBody3D.velocity);
            writer.Write(m_RigidBody3D.angularVelocity);
            return true;
        }

        /// <summary>
        /// The authority keeps its own state after the initial one.
        /// </summary>
        public override void OnDeserialize(NetworkReader reader, bool initialState)
        {
            // All four values are read before any early return, so the reader moves past this
            // component's data whichever way the check below goes.
            Vector3 position = reader.ReadVector3();
            Quaternion rotation = reader.ReadQuaternion();
            Vector3 velocity = reader.ReadVector3();
            Vector3 angularVelocity = reader.ReadVector3();
            if (m_RigidBody3D == null || (hasAuthority && !initialState))
            {
                return;
            }
            m_RigidBody3D.position = position;
            m_RigidBody3D.rotation = rotation;
            m_RigidBody3D.velocity = velocity;
            m_RigidBody3D.angularVelocity = angularVelocity;
        }
    }
}
