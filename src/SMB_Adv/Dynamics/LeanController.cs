using System;
using TellaDor.Services;
using SMB_Adv.Sensors;
using SMB_Adv.Services;
using System.Diagnostics;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;
using VehicleDynamics;
using UnityEngine.SceneManagement;
using VehicleDynamics.Sensor;
using VehiclePhysics;

namespace SMB_Adv.Dynamics
{
    /// <summary>
    /// Rolls the bike toward a target taken from the rider's tracked lean and publishes normalized
    /// roll for the other controllers. Each frame it also sends pitch to the motion platform.
    /// </summary>
    public class LeanController : MonoBehaviour, IVehicleReliant, ILeanController, ILeanControllerExposedData
    {
        //-----Dependency injection-----
        [Inject] private IOutputService outputService;
        private ISensorController sensorController;
        [Inject] private IBodyTrackingService bodyTrackingService;
        IVehicleInput input;

        //-----Inspector Public parameters-----
        [Header("Systems allowed")]
        [SerializeField] public bool allowBodyRoll = true;
        [SerializeField] public bool allowMotorbikeRoll = true;
        [SerializeField] public bool allowPlatformMovement = true;

        [Header("Max values")]
        [SerializeField] public float MaxRollReferenceToNormalize = 45; //The max roll possible of the vehicle (from environment) to normalize the values
        [SerializeField] public float MaxPitchReferenceToNormalize = 1; //The max pitch possible of the vehicle (from environment) to normalize the values

        [Header("Motorbike")]
        [SerializeField] private float motorbikeRollSpeed = 5; //The speed wich the vehicle will roll
        /// <summary>
        /// In degrees. Within this difference the roll is snapped straight to the target instead of
        /// torqued.
        /// </summary>
        [SerializeField] private float momtorbikeRollAngleThreshold = 1; //Minimum angle difference from which the motorbike is rolled by torque
        private float NvirtualMotorbikeRollTarget;

        [Header("Body")]
        [Range(0, 1)] [SerializeField] public float DZBodyRoll; //Main roll method dead zone.


        [Range(0, 50)] [SerializeField] public float bodyRolBias; //A multiplier to the main roll method calculation
        [SerializeField] public AnimationCurve curveBodyRollPerSpeed; //The body roll sesitivity per speed.
        private float bodyRollInput;
        private float bodyRollValue;


        [Header("Handlebar torque")]
        [Range(0, 1)] [SerializeField] public float DZHBTorque; //Handlebar torque dead zone.

        [Range(0, 1)] [SerializeField] public float hbTorqueBias; //The bias of the handlebar roll torque roll method.

        [SerializeField] private AnimationCurve curveHBTorquePerSpeed; //The handlebar torque sesitivity per speed.
        private float hbTorqueInput;
        private float hbTorqueValue;

        [Header("Pitch")]
        [Range(0, 1000)] [SerializeField] public float accPitchBias; //The bias to apply more or less gravity while the motorbike is accelerating

        //Depdendencies
        Rigidbody rb;
        VehiclePhysics.VPTwoWheelController vehicle;

        bool initialized = false;
        bool isInsideCore = false;

        void Start()
        {
            // In a scene whose name contains "test scene" the component wires itself. Elsewhere
            // SetVehicle supplies the vehicle and sensors.
            isInsideCore = !(SceneManager.GetActiveScene().name.Contains("test scene"));

            if (!isInsideCore)
            {
                vehicle = GetComponent<VehiclePhysics.VPTwoWheelController>();
                sensorController = FindObjectOfType<SMBSensorController>();
               
                bodyTrackingService = FindObjectOfType<BodyTrackingService>();
                outputService = FindObjectOfType<SMBOutput>();

                Initialize();
            }
        }

        private void Initialize()
        {

            rb = vehicle.cachedRigidbody;
            // rb must be assigned first, since this writes its constraints.
            SetEquilibriumOn();

            fallOffGenerator = GetComponent<VehicleDynamics.FallOffGenerator>();
            initialized = true;

            // Created within the same call that sets initialized, so no FixedUpdate reaches
            // UpdateBodyRoll before it exists.
            rollValueAverage = new MovingAverage(10);
            print("LeanController initialized");
        }

        // ------- Exposed API -----------
        public float NMotorbikeRoll { get; private set; }
        public float ModuleNMotorbikeRoll { get; private set; }

        public void SetVehicle(VehicleDynamics.Vehicle v)
        {
            vehicle = (VPTwoWheelController)v.VehicleBase;
            sensorController = v.GetInteriorComponent<ISensorController>();
            // Only set through SetVehicle. The test-scene path leaves it unset.
            input = vehicle.GetComponentInChildren<IVehicleInput>();

            Initialize();
        }

        // ------- Update -----------

        VehicleDynamics.FallOffGenerator fallOffGenerator;

        void FixedUpdate()
        {
            if (!initialized) return;
            if (fallOffGenerator.IsFallOff) return;

            // Roll runs with physics in FixedUpdate, while platform output runs per frame in
            // Update.
            UpdateMainValues();
        }

        void Update()
        {
            if (!initialized) return;
            if (fallOffGenerator.IsFallOff) return;

            UpdatePlatformMovement();
        }


        public VehiclePhysics.VPTwoWheelController GetVehicle()
        {
            return vehicle;
        }

        public Rigidbody GetRigidbody()
        {
            return rb;
        }

        private void UpdateMainValues()
        {
            // Body roll must update first because UpdateMotorbikeRoll reads bodyRollValue.
            // Normalized roll is read after the torque or snap is applied.
            UpdateBodyRoll();
            UpdateMotorbikeRoll();

            NMotorbikeRoll = GetNRollAngle();
            ModuleNMotorbikeRoll = Mathf.Abs(NMotorbikeRoll);
        }

        MovingAverage rollValueAverage;

        private void UpdateBodyRoll()
        {
            // With tracking off, the body contribution is zero and the target comes from
            // hbTorqueValue alone.
            if (!allowBodyRoll || !bodyTrackingService.IsRunning())
            {
                bodyRollValue = 0;
                return;
            }
            

            // The dead zone is applied before averaging, so samples inside it count as zero in the
            // mean.
            bodyRollInput = Tools.ApplyDZ(bodyTrackingService.GetNormalizedBodyDelta(), DZBodyRoll);

            rollValueAverage.Add(bodyRollInput);

            //First we get the curve with the multiplier of the speed
            float biasPerSpeed = curveBodyRollPerSpeed.Evaluate(sensorController.SpeedNormalized); //We get default value before scale the speed in kilometers per hour

            //Calcualte the final roll value for the body calculated with the averaged roll input, the bias and the sensitivity per speed
            bodyRollValue = rollValueAverage.Mean * bodyRolBias * biasPerSpeed;
        }

        private void UpdateHBTorque()
        {
        }

        private float GetCurrentMotorbikeLocalAngle()
        {
            float eurlerAngle = rb.transform.localEulerAngles.z;
            if (eurlerAngle > 180) eurlerAngle -= 360;
            return eurlerAngle;
        }

        private float GetCurrentMotorbikeAngle()
        {
            float eurlerAngle = rb.transform.eulerAngles.z;
            if (eurlerAngle > 180) eurlerAngle -= 360;
            return eurlerAngle;
        }

        float NvirtualMotorbikeRollCurrent;
        private void UpdateMotorbikeRoll()
        {

            if (!allowMotorbikeRoll) return;

            //-----This will be the final control of the motorbike roll value from 0 to 1. Where 1 is 90 degress to left or rigth in euler angle-----

            //We mix all the roll values obtained da far
            NvirtualMotorbikeRollTarget = bodyRollValue + hbTorqueValue;

            float baseRoll = TransformEuler(rb.transform.eulerAngles.z);
            // Negated so that a positive target rolls toward negative Z, e.g. 0.5 × 45 gives -22.5
            // degrees.
            float targetRoll = -(NvirtualMotorbikeRollTarget * MaxRollReferenceToNormalize);
            NvirtualMotorbikeRollCurrent = baseRoll / MaxRollReferenceToNormalize;


            // Example: base -10, target -22.5, difference 12.5 > 1 and base > target, so negative
            // torque is applied. Within 1 degree it snaps instead.
            if (Mathf.Abs(baseRoll - targetRoll) > momtorbikeRollAngleThreshold)
            {

                if (baseRoll < targetRoll)
                {
                    // Acceleration mode, so the roll rate does not depend on the bike's mass.
                    rb.AddRelativeTorque(Vector3.forward * motorbikeRollSpeed, ForceMode.Acceleration);
                }
                else if (baseRoll > targetRoll)
                {
                    rb.AddRelativeTorque(Vector3.forward * -motorbikeRollSpeed, ForceMode.Acceleration);
                }
            }
            else SetMotorbikeRollAngleDirectly(targetRoll);
        }

        private void SetMotorbikeRollAngleDirectly(float targetAngle)
        {
            // Z is unfrozen only around the write and always refrozen on exit, whatever it was
            // before. X and Y of the local rotation are kept.
            rb.constraints &= ~RigidbodyConstraints.FreezeRotationZ;
            Quaternion rotation = Quaternion.Euler(0f, 0f, targetAngle);
            Vector3 eulerAngles = rb.transform.localRotation.eulerAngles;
            rotation.eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, rotation.eulerAngles.z);
            rb.transform.localRotation = rotation;
            rb.constraints |= RigidbodyConstraints.FreezeRotationZ;
        }

        private void SetEquilibriumOn()
        {
            // Both this and SetEquilibriumOff turn the library's balancing off and differ only in
            // the Z freeze. This one overwrites the whole constraints mask.
            vehicle.autoEquilibrium = false;
            vehicle.forceKeepVertical = false;
            rb.constraints = RigidbodyConstraints.FreezeRotationZ;
        }

        private void SetEquilibriumOff()
        {
            vehicle.autoEquilibrium = false;
            vehicle.forceKeepVertical = false;
            rb.constraints &= ~RigidbodyConstraints.FreezeRotationZ;
        }

        private float CalculateError(float targetRoll)
        {
            return targetRoll - GetRollAngle();
        }

        private float GetRollAngle()
        {
            float assistRollAngle = vehicle.transform.localEulerAngles.z;
            assistRollAngle = TransformEuler(assistRollAngle);
            return assistRollAngle;
        }

        private float GetPitchAngle()
        {
            float assistPitchAngle = vehicle.transform.localEulerAngles.x;
            assistPitchAngle = TransformEuler(assistPitchAngle); //This could be ignored because it has more than enough range but is more easily traceable for the developer.
            return assistPitchAngle;
        }

        private float GetNRollAngle()
        {
            return GetRollAngle() / MaxRollReferenceToNormalize;
        }

        protected float TransformEuler(float euler)
        {
            float angle;

            //Form 0 to 360 to 180 to -180 to scale angles
            if (euler > 180) angle = euler - 360;
            else angle = euler;

            return angle;
        }

        //---------------- Map status -------------------------------------------------
        public void FallOffRequest()
        {
            SetEquilibriumOff();
        }

        public void GetUpRequest()
        {
            print("Get up");
            // The bike is levelled to 0 before Z is frozen again.
            SetMotorbikeRollAngleDirectly(0);
            SetEquilibriumOn();
        }

        float lastNSpeed;
        private void UpdatePlatformMovement()
        {
            //------------------------------------------------------- Pitch Control -------------------------------------------------------
            float basePitch = GetPitchAngle() / MaxPitchReferenceToNormalize;
            // The negated change in normalized speed since the last frame, e.g. 0.50 to 0.51 with
            // bias 500 gives -5.
            float accPitch = -(sensorController.SpeedNormalized - lastNSpeed) * accPitchBias;

            outputService.SendPlatformPosition(basePitch + accPitch, 0, 0, 0, 0, vehicle.localAcceleration.z, 0);
            // Stored after sending, so the first frame compares against 0.
            lastNSpeed = sensorController.SpeedNormalized;
        }


        //------------------------------------------------------- Exposed DATA: -------------------------------------------------------

        //---------------- LEAN ROLL -------------------------------------------------
        public float GetRollInput()
        {
            return bodyTrackingService.GetNormalizedBodyDelta();
        }

        public float GetBodyRollResult()
        {
            return bodyRollValue;
        }

        public float GetBodyRollDZ()
        {
            return DZBodyRoll;
        }

        public float GetMotorbikeCurrentRoll()
        {
            return NvirtualMotorbikeRollCurrent;
        }

        public float GetMotorbikeTargetRoll()
        {
            return NvirtualMotorbikeRollTarget;
        }

        public float GetMotorbikeRollDZ()
        {
            return 0;
        }
        //---------------- HANDLEBAR TORQUE -------------------------------------------------

        public float GetHBTorqueInput()
        {
            return 0;
        }

        public float GetHBTorqueResult()
        {
            return hbTorqueValue;
        }

        public float GetHBTorqueDZ()
        {
            return DZHBTorque;
        }
    }

}
