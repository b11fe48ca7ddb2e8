using TellaDor.Services;
using SMB_Adv.Sensors;
using SMB_Adv.Services;
using Sprache;
using UnityEngine;
using UnityEngine.SceneManagement;
using VehiclePhysics;
using Zenject;

namespace SMB_Adv.Dynamics
{
    /// <summary>
    /// Each frame sets force-feedback handlebar hardness from speed and roll, optionally sends an
    /// autosteering target, and feeds the steer input to the vehicle.
    /// </summary>
    public class HandlebarController : MonoBehaviour, IVehicleReliant, IHandlebarController, IHBControllerExposedData
    {
        //-----Dependency injection-----
        [Inject] private IOutputService outputService;

        //-----References-----
        private ILeanController leanController;
        private VehicleDynamics.Sensor.ISensorController sensorController;

        //-----Inspector Public parameters-----
        [Header("Autosteering")]
        [SerializeField] public bool allowAutosteering = false;
        [Range(0, 1)] [SerializeField] public float DZHBAutosteering; //Autosteering deadzone
        [Range(0, 1)] [SerializeField] public float autosteeringBias; //Bias multiplier of max autosteering per speed curve

        //-----Inspector Private parameters-----
        [SerializeField] private AnimationCurve curveMaxAustosteeringPerSpeed; //Max autosteering of the handlebar depending on the motorbike speed
        [SerializeField] public AnimationCurve curveAutosteeringPerMotorbikeRoll; //Autosteering of the handlebar depending on the roll of the motorbike

        [Header("Hardness")]
        [SerializeField] public AnimationCurve curveHandlebarHardnessPerSpeed; //Bias multiplier of handlebar hardness per spped curve
        [SerializeField] private AnimationCurve curveHandlebarHardnessPerLean; //Hardness of the handlebar depending on the lean of the motorbike
        [Range(0, 1)] [SerializeField] public float biasHandlebarHardnessPerSpeed;
        [SerializeField] private float maxVisualHBAngle = 40; //Max visual angle of the handlebar (outside wheel steer, wich will be variable)

        [Header("Visual")]
        [SerializeField] private Transform handlebar;
        [SerializeField] private VPWheelCollider frontWheel;

        private Quaternion initialRotation;
        private float visualAngleModifier; //The angle modifier of the visual handlebar

        private float handlebarHardnessValue = 0;
        private float nHBTargetPositon;

        //Depdendencies
        VehiclePhysics.VPTwoWheelController vehicle;
        VehicleDynamics.FallOffGenerator fallOffGenerator;
        bool initialized = false;
        float steerValue;
        bool isInsideCore;
        void Start() {
            // In a scene whose name contains "test scene" the component wires itself and drives
            // the visual handlebar. Elsewhere SetVehicle supplies the references.
            isInsideCore = !(SceneManager.GetActiveScene().name.Contains("test scene"));

            if (!isInsideCore) {
                vehicle = GetComponent<VehiclePhysics.VPTwoWheelController>();
                sensorController = FindObjectOfType<SMBSensorController>();
                leanController = GetComponent<ILeanController>();

                outputService = FindObjectOfType<SMBOutput>();
                Initialize();
            }
        }

        private void Initialize() {
            initialRotation = handlebar.localRotation;
            // Ratio from wheel steer to visual handlebar angle, e.g. 40 / 20 = 2, so a 10 degree
            // wheel steer shows as 20. maxSteerAngle must be non-zero.
            visualAngleModifier = maxVisualHBAngle / vehicle.maxSteerAngle;

            // Feeling output is started before any Update sends hardness or position.
            outputService.StartFeelingOutput();

            fallOffGenerator = GetComponent<VehicleDynamics.FallOffGenerator>();
            initialized = true;
            UnityEngine.Debug.Log("HandlebarController initialized");
        }

        // ------- Exposed API -----------
        public float SteerInput { set => steerValue = value; }

        //Setup controller from external reference
        public void SetVehicle(VehicleDynamics.Vehicle vehicle) {
            // The handlebar transform comes from the HandlebarDescriptor under the vehicle.
            // outputService keeps its injected value.
            this.vehicle = (VPTwoWheelController)vehicle.VehicleBase;
            sensorController = vehicle.GetInteriorComponent<VehicleDynamics.Sensor.ISensorController>();
            leanController = vehicle.GetInteriorComponent<ILeanController>();
            HandlebarDescriptor handlebarDescriptor = vehicle.GetComponentInChildren<HandlebarDescriptor>();
            handlebar = handlebarDescriptor.handlebar;
            Initialize();
        }

        // ------- Autosteering -----------
        void UpdateAutoSteering() {

            // With autosteering off, no position is sent and nHBTargetPositon keeps its last
            // value.
            if (!allowAutosteering) return;

            //First, we calculate the max autosteering in relation to the speed and the lean of the motorbike
            float steeringForce = curveMaxAustosteeringPerSpeed.Evaluate(sensorController.SpeedNormalized) * autosteeringBias * curveAutosteeringPerMotorbikeRoll.Evaluate(leanController.ModuleNMotorbikeRoll);

            //Second, the inverted direction is calculated (The direction that contracts the roll angle of the motorbike)
            float invertedDirection = -Mathf.Sign(leanController.NMotorbikeRoll);

            //The final steering angle is calculated multiplying by the inverted direction to the angle amobunt in wisitome direction.
            nHBTargetPositon = Tools.ApplyDZ(steeringForce, DZHBAutosteering) * invertedDirection;
            // The -1..1 target is rescaled and then flipped with 1 - x before it is sent as a
            // position.
            float denormalizedHBPosition = 1 - Tools.Scale01(nHBTargetPositon, -1, 1);

            //Allow autosteering input in form of normalized position
            outputService.SetHandlebarPosition(denormalizedHBPosition);
        }

        // ------- Update -----------
        void Update() {

            if (!initialized) return;
            if (fallOffGenerator.IsFallOff) return;

            // Order: hardness, then autosteering, then steer input. Steer is written every frame
            // whether or not autosteering is allowed.
            UpdateHandlebarHardness();
            UpdateAutoSteering();

            UpdateSteer();

            // Only test scenes turn the visual handlebar. It reads the inspector-assigned
            // frontWheel, which SetVehicle does not set.
            if (!isInsideCore) UpateVisualHandlebar();
        }

        private void UpdateSteer() {
            // The data channel takes integers, so steer is scaled by 10000: 0.25 becomes 2500, and
            // anything finer than 0.0001 is truncated.
            vehicle.data.Set(Channel.Input, InputData.Steer, (int)(steerValue * 10000));
        }

        private void UpateVisualHandlebar()
        {
            // Rotation is relative to the rest pose captured in Initialize.
            handlebar.localRotation = initialRotation * Quaternion.AngleAxis(frontWheel.steerAngle * visualAngleModifier, Vector3.up);
        }

        /// <summary>
        /// Hardness is speed curve × bias × lean curve, e.g. 0.8 × 0.5 × 0.6 = 0.24.
        /// </summary>
        private void UpdateHandlebarHardness() {
            //Calculate the handlebar hardness
            float baseHardness = curveHandlebarHardnessPerSpeed.Evaluate(sensorController.SpeedNormalized) * biasHandlebarHardnessPerSpeed;

            //Scale the base hardness in relation to the lean of the motorbike
            handlebarHardnessValue = baseHardness * curveHandlebarHardnessPerLean.Evaluate(leanController.ModuleNMotorbikeRoll);

            outputService.SetHandlebarStrength(handlebarHardnessValue);
        }

        // ------- Exposed data -----------

        public float GetHBHardness()
        {
            return handlebarHardnessValue;
        }

        public float GetHBAutosteeringTargetPosition()
        {
            return nHBTargetPositon;
        }

        public float GetDZHBAutosteering()
        {
            return DZHBAutosteering;
        }
    }
}
