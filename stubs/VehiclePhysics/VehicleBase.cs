// Stand-in for the vehicle physics engine's vehicle base: a container of data channels, wheel states and
// motion values set by the host; nothing is simulated. It runs its VehicleBehaviours each frame and physics step.
using System;
using System.Collections.Generic;
using UnityEngine;
using EdyCommonTools;

namespace VehiclePhysics
{
    public class VehicleBase : MonoBehaviour
    {
        public class WheelState
        {
            public VPWheelCollider wheelCol;
            public float angularVelocity;
            public float verticalForce;
            public GroundMaterial groundMaterial;
            public WheelContact hit = new WheelContact();
        }

        public class WheelContact
        {
            public Vector3 sidewaysDir;
        }

        [NonSerialized] public DataBus data = new DataBus();
        [NonSerialized] public WheelState[] wheelState = new WheelState[0];
        public float speed;
        public Vector3 localAcceleration;
        public Vector3 localImpactVelocity;

        readonly List<object> m_internalObjects = new List<object> { new Inertia() };
        readonly List<VehicleBehaviour> m_behaviours = new List<VehicleBehaviour>();
        bool m_vehicleEnabled;
        Rigidbody m_rigidbody;

        public Rigidbody cachedRigidbody
        {
            get
            {
                if (m_rigidbody == null)
                    m_rigidbody = GetComponent<Rigidbody>();
                return m_rigidbody;
            }
        }

        public object GetInternalObject(Type type)
        {
            return m_internalObjects.Find(o => type.IsInstanceOfType(o));
        }

        internal void AddBehaviour(VehicleBehaviour behaviour)
        {
            if (m_behaviours.Contains(behaviour))
                return;
            m_behaviours.Add(behaviour);
            if (m_vehicleEnabled)
                behaviour.OnEnableVehicle();
        }

        internal void RemoveBehaviour(VehicleBehaviour behaviour)
        {
            if (m_behaviours.Remove(behaviour) && m_vehicleEnabled)
                behaviour.OnDisableVehicle();
        }

        protected virtual void OnEnable()
        {
            m_vehicleEnabled = true;
            foreach (var b in m_behaviours.ToArray())
                b.OnEnableVehicle();
        }

        protected virtual void OnDisable()
        {
            foreach (var b in m_behaviours.ToArray())
                b.OnDisableVehicle();
            m_vehicleEnabled = false;
        }

        protected virtual void Update()
        {
            foreach (var b in m_behaviours.ToArray())
                b.UpdateVehicle();
        }

        protected virtual void FixedUpdate()
        {
            foreach (var b in m_behaviours.ToArray())
                b.FixedUpdateVehicle();
        }
    }
}
