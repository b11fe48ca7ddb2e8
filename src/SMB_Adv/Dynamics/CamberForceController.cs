using SMB_Adv.Sensors;
using UnityEngine;
using VehicleDynamics.Sensor;
using VehiclePhysics;
using VehicleDynamics;
using UnityEngine.SceneManagement;

namespace SMB_Adv.Dynamics
{
    /// <summary>
    /// Pushes the bike body sideways against its roll. The push scales with roll, front wheel load,
    /// a speed curve and forceBias. Nothing is applied until Start (in test scenes) or SetVehicle
    /// has run Initialize.
    /// </summary>
    [System.Serializable] public class CamberForceController : MonoBehaviour, IVehicleReliant, ICamberForceController
    {
        //-----Inspector public params-----
        [SerializeField] public bool allowCamberForce = true;
        [Range(0, 200)] [SerializeField] public float forceBias;

        //-----Inspector private params-----

        private ISensorController sensorController;
        [SerializeField] private GameObject camberForceReference;
        [SerializeField] private float minNSpeedToApplyCamberForce = 0.01f; //Minimum speed from witch the force starts applying in the direction opposite to the camber angle
        [SerializeField] private AnimationCurve curveBiasPerSpeed;

        private Vector3 Force { get; set; }
        private float forceMagnitude;
        private Transform forcePointRef;
        private VehicleBase.WheelState frontWheel; //Will be used from frontWheel.hit (recorded on the fixedUpdate), so is updated up to 50 times per second

        //Depdendencies
        VPTwoWheelController vehicle;
        Rigidbody rb;
        VehicleDynamics.FallOffGenerator fallOffGenerator;

        bool initialized = false;
        bool isInsideCore = false;

        void Start()
        {
            // In a scene whose name contains "test scene" the component wires itself from its own
            // object. Everywhere else SetVehicle must be called.
            isInsideCore = !(SceneManager.GetActiveScene().name.Contains("test scene"));

            if (!isInsideCore)
            {
                vehicle = GetComponent<VPTwoWheelController>();
                sensorController = FindObjectOfType<SMBSensorController>();
                Initialize();
            }
        }

        public void SetVehicle(VehicleDynamics.Vehicle v)
        {
            sensorController = v.GetInteriorComponent<ISensorController>();
            vehicle = (VPTwoWheelController)v.VehicleBase;
            Initialize();
        }

        private void Initialize()
        {
            rb = vehicle.cachedRigidbody;
            // The force point is spawned as a child of the vehicle so it follows the bike. Each
            // Initialize call spawns another one.
            forcePointRef = Instantiate(camberForceReference, vehicle.transform).transform;
            fallOffGenerator = GetComponent<VehicleDynamics.FallOffGenerator>();
            initialized = true;
        }

        void FixedUpdate()
        {
            if (!allowCamberForce) return;
            if (!initialized) return;
            if (fallOffGenerator.IsFallOff) return;

            UpdateCamberforce();
        }

        public void UpdateCamberforce()
        {
            // Wheel index 0 is taken as the front wheel, read once per physics step.
            frontWheel = vehicle.wheelState[0];

            // When not applicable, the force is reported as zero, so readers of Force or
            // forceMagnitude never see a stale value.
            bool applicable = CheckApplicable();
            if (!applicable)
            {
                forceMagnitude = 0;
                Force = Vector3.zero;
                return;
            }

            //Copies the sideways direrction of the contact point between the wheelCol and the ground
            Vector3 surfaceSidewaysDir = frontWheel.hit.sidewaysDir;

            //Gets the angle of the roll from -pi/2 to pi/2 using the z angle in euler and passed to radians
            float motorbikeRollAngle = GetRollAngleRad();

            //Gets the bias per speed to allow add more or less ammount of force depending on already added forces on the vehicle
            float biasPerSpeed = curveBiasPerSpeed.Evaluate(sensorController.SpeedNormalized); //We get default value before scale the speed in kilometers per hour

            // Applies more force depending on the roll angle of the vehicle and the efecet of the vertical force on this wheel.
            forceMagnitude = motorbikeRollAngle * biasPerSpeed * frontWheel.verticalForce * forceBias * -1;

            //Update force vector and add force to vehicle
            Force = surfaceSidewaysDir * forceMagnitude;
            // Example: roll 0.2 rad, speed bias 1, vertical force 2000 and forceBias 50 give a
            // magnitude of -20000 along the contact sideways direction, opposite in sign to the
            // roll.
            rb.AddForceAtPosition(Force, forcePointRef.position);
        }

        bool CheckApplicable() {
            bool applicable = true;
            // The front rim speed (angular velocity times radius) must reach 0.1, so a stopped or
            // reversing wheel gets no force.
            if (frontWheel.angularVelocity * frontWheel.wheelCol.radius < 0.1) applicable = false;
            if (sensorController.SpeedNormalized < minNSpeedToApplyCamberForce) applicable = false;
            return applicable;
        }

        private float GetRollAngleRad() {
            //Angles are passed to -180 to 180 degrees
            float assistRollAngle = vehicle.transform.localEulerAngles.z;
            //Passed to Radians
            assistRollAngle = TransformEuler(assistRollAngle) * Mathf.Deg2Rad;
            return assistRollAngle;
        }

        /// <summary>
        /// Maps 0..360 onto -180..180, e.g. 350 becomes -10. A value of exactly 180 stays 180.
        /// </summary>
        protected float TransformEuler(float euler)
        {
            float angle;

            //Form 0 to 360 to 180 to -180 to scale angles
            if (euler > 180) angle = euler - 360;
            else angle = euler;

            return angle;
        }
    }
}
