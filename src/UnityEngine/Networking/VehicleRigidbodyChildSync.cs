using UnityEngine.Rendering;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Sits on the parent object and syncs the physics of the assigned child rigidbody.
    /// </summary>
    public class VehicleRigidbodyChildSync : VehicleRigidbodySync
    {
        // This script should be added as a component to the Parent component of the object having the Rigidbody to sync

        [SerializeField] private Rigidbody child;

        /// <summary>
        /// Replaces base Awake without calling it. The previous pose is seeded from the child so
        /// the first delta starts from its own pose.
        /// </summary>
        protected override void Awake()
        {
            // Reuse the functions of the base class, but simply change the rigidbody that will be used by Sync
            m_RigidBody3D = child;
            m_PrevPosition = child.transform.position;
            m_PrevRotation = child.transform.rotation;
            m_PrevVelocity = Vector3.zero;

            if (localPlayerAuthority)
            {
                // A writer exists only with local player authority.
                m_LocalTransformWriter = new NetworkWriter();
            }
        }

        private void UNetVersion() {}

        // Each of these methods indirectly call RigidbodyAndAuthorityGizmo, which should draw the
        // gizmo of the child and its parents
        public override bool OnSerialize(NetworkWriter writer, bool forceAll)
        {
            // Pass-through. Serialization comes entirely from the base class, acting on the child
            // rigidbody.
            return base.OnSerialize(writer, forceAll);
        }
        
        public override void OnDeserialize(NetworkReader reader, bool initialState)
        {
            base.OnDeserialize(reader, initialState);
            
        }

        public override void PreStartClient()
        {
            base.PreStartClient();

        }
    }
}
