/*
 * Makes a two-wheeled vehicle fall over and later stand back up. Each Update while upright reads
 * speed, inputs and wheel grip, then flags a fall when the roll goes past a speed-dependent limit
 * or the impact velocity is high. FixedUpdate then turns off the LeanController, applies roll
 * torque toward the chosen side and starts a coroutine that turns the controller back on after
 * timeGetUp seconds. FallOff and GetUp let other code request the same steps. The vehicle comes
 * from SetVehiclePhysics or, when the active scene name contains "test scene", from the
 * VPTwoWheelController in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using VehiclePhysics;
using SMB_Adv.Dynamics;
using Belderio;

namespace VehicleDynamics
{
    [RequireComponent(typeof(LeanController))]
    public class FallOffGenerator : MonoBehaviour, IVehiclePhysicsReliant, IFallOff
    {
        [SerializeField] private ForceMode mode = ForceMode.Acceleration;
        [SerializeField] private float fallOffMaxDepenetrarion = 2;
        [SerializeField] private float fallOffMaxAngularVelocity = 2;
        [SerializeField] private float maxSpeed = 33.333336f; //m/s = 120kph

        [SerializeField] public bool checkFallOff = true;
        [SerializeField] public bool checkFrontBrake = true;
        [SerializeField] public bool checkRearBrake = true;
        [SerializeField] public bool checkHandlebar = true;
        [SerializeField] public bool checkLean = true;
        [SerializeField] public bool checkCollision = true;
        [SerializeField] public bool checkBrakesWithLowGrip = true;
        [SerializeField] private float timeGetUp = 5;

        private SMB_Adv.Dynamics.LeanController leanController;
        private VehiclePhysics.VehicleBase vehicle;
        /// <summary>
        /// Size of the fall torque, multiplied by sign; with the default ForceMode.Acceleration the
        /// body's mass does not scale it.
        /// </summary>
        [SerializeField] private float fallOffAcceleration;
        /// <summary>
        /// Written by whichever check ran last, and read by DoFallOff to pick the direction of the
        /// torque.
        /// </summary>
        private float sign;
        private float maxDepenetrarionCached;
        private float maxAngularVelocityCached;
        private bool doFallOff;
        private bool doGetUp;
        private float frontBrake;
        private float rearBrake;
        private float speed;
        private float lean;
        private float handlebar;
        private float grip;
        [SerializeField] private AnimationCurve curveMaxLeanPerSpeed;
        private FilteredSignalEdge flankedFallenOff;
        public float startingSpeedForHandlerbarFallOff = 8.33f; //30kph
        /// <summary>
        /// Lower end of the handlebar threshold range used by CheckHandlebarSituation.
        /// </summary>
        public float handlerbarDeadZoneFallOff;

        public bool IsFallOff { get; private set; }
        bool isInsideCore;

        public event Action OnFallOff;
        public event Action OnGetUp;


        private void Start()
        {
            isInsideCore = !SceneManager.GetActiveScene().name.Contains("test scene");

            if (!isInsideCore)
            {
                vehicle = GetComponent<VPTwoWheelController>();
                Initialize();
            }
        }

        public void SetVehiclePhysics(VehicleBase v)
        {
            vehicle = v;
            Initialize();
        }

        private void Initialize()
        {
            leanController = GetComponent<LeanController>();
            flankedFallenOff = new FilteredSignalEdge(0.1f);
        }

        public void FallOff()
        {
            // The roll angle is first mapped to -180..180, so a lean to one side gives +1 and a
            // lean to the other side gives -1.
            sign = Mathf.Sign(TransformEuler(vehicle.cachedRigidbody.transform.eulerAngles.z));
            doFallOff = true;
        }

        public void GetUp()
        {
            doGetUp = true;
        }

        private void DoFallOff()
        {
            leanController.FallOffRequest();
            leanController.enabled = false;

            // The sign of the torque picks which side the bike falls to (set by the check that
            // found the fall).
            vehicle.cachedRigidbody.AddRelativeTorque(0, 0, sign * fallOffAcceleration, mode);
            IsFallOff = true;
            doFallOff = false;

            StartCoroutine(DoGetUp(timeGetUp));
        }

        public IEnumerator DoGetUp(float waitTime)
        {
            // IsFallOff stays true during the wait, which keeps Update from running the fall
            // checks again.
            yield return new WaitForSeconds(waitTime);

            leanController.GetUpRequest();
            leanController.enabled = true;

            doFallOff = false;
            doGetUp = false;
            IsFallOff = false;
        }

        private void CheckFallOffCauseLean() //Motorbike
        {
            // Speed is normalized by maxSpeed before the curve lookup. Example: at 16.67 m/s the
            // curve is read at 0.5, and the roll divided by MaxRollReferenceToNormalize must stay
            // within that curve value.
            float normalizedSpeed = speed / maxSpeed;
            float maxLeanValue = curveMaxLeanPerSpeed.Evaluate(normalizedSpeed);
            if (Mathf.Abs(TransformEuler(vehicle.cachedRigidbody.transform.eulerAngles.z) / leanController.MaxRollReferenceToNormalize) > maxLeanValue)
            {
                sign = Mathf.Sign(TransformEuler(vehicle.cachedRigidbody.transform.eulerAngles.z));
                doFallOff = true;
            }
        }

        private void CheckFallOfCauseCollision()
        {
            // The threshold is a squared speed, so the fall triggers when the impact speed is
            // above about 11.1 m/s.
            if (vehicle.localImpactVelocity.sqrMagnitude > 123.45f)
            {
                sign = Mathf.Sign(TransformEuler(vehicle.cachedRigidbody.transform.eulerAngles.z));
                doFallOff = true;
            }
        }

        /// <summary>
        /// Unity reports angles as 0..360; this maps them to -180..180, so 350 becomes -10 while 10
        /// stays 10.
        /// </summary>
        protected float TransformEuler(float euler)
        {
            if (euler > 180)
            {
                return euler - 360;
            }

            return euler;
        }

        public void Update()
        {
            if (!IsFallOff)
            {
                GetInputs();
                CheckFallOffCauseLean();
                CheckFallOfCauseCollision();
            }
        }

        public void FixedUpdate()
        {
            // The fall is applied here rather than in Update because it adds torque to the
            // rigidbody.
            if (doFallOff)
            {
                DoFallOff();
            }

            if (doGetUp)
            {
                // An explicit get-up request waits zero seconds and replaces the coroutine started
                // by the fall, so that one cannot stand up a later fall.
                doGetUp = false;
                StopAllCoroutines();
                StartCoroutine(DoGetUp(0));
            }
        }

        /// <summary>
        /// An older rule set that uses the check* flags. Unlike FixedUpdate, a get-up request here
        /// waits the full timeGetUp and does not stop the running coroutines.
        /// </summary>
        public void DeprecatedUpdate()
        {
            GetInputs();

            if (CheckFallOffSituation())
            {
                doFallOff = true;
            }

            if (doGetUp)
            {
                doGetUp = false;
                StartCoroutine(DoGetUp(timeGetUp));
            }
        }

        private void GetInputs()
        {
            speed = vehicle.speed;
            // Bus inputs are integers; dividing by 10000 turns them into fractions, so 9000
            // becomes 0.9.
            frontBrake = vehicle.data.Get(Channel.Input, InputData.Brake) / 10000f;
            rearBrake = vehicle.data.Get(Channel.Input, InputData.Handbrake) / 10000f;
            lean = Mathf.Abs(leanController.NMotorbikeRoll);
            handlebar = vehicle.data.Get(Channel.Input, InputData.Steer) / 10000f;

            // A wheel with no ground material counts as full grip 1, and grip is the average of
            // wheels 0 and 1.
            var gripLeft = vehicle.wheelState[0].groundMaterial != null ? vehicle.wheelState[0].groundMaterial.grip : 1;
            var gripRight = vehicle.wheelState[1].groundMaterial != null ? vehicle.wheelState[1].groundMaterial.grip : 1;
            grip = 0.5f * (gripLeft + gripRight);
        }

        private bool CheckFallOffSituation()
        {
            if (!checkFallOff)
            {
                return false;
            }

            if (IsFallOff)
            {
                return false;
            }
            // Evaluation stops at the first true check. Each check sets sign before returning, so
            // sign holds the value from the last check evaluated; the collision check sets none
            // and keeps the previous value.
            return CheckFrontBrakeSituation() || CheckRearBrakeSituation() || CheckHandlebarSituation() ||
                   CheckLeanSituation() || CheckCollisionSituation() || CheckBrakesWithLowGrip();
        }

        private bool CheckFrontBrakeSituation()
        {
            if (!checkFrontBrake)
            {
                return false;
            }

            sign = 1;
            // 11.11 m/s is about 40 km/h; the rear brake uses about 80 km/h, the lean check about
            // 80 and 50 km/h, and the low-grip check about 10 km/h.
            return frontBrake > 0.9f && speed > 11.11f;            
        }

        private bool CheckRearBrakeSituation()
        {
            if (!checkRearBrake)
            {
                return false;
            }

            sign = 1;
            return rearBrake > 0.85f && speed > 22.22f;
        }

        private bool CheckHandlebarSituation()
        {
            if (!checkHandlebar)
            {
                return false;
            }

            // The threshold falls as speed rises and reaches 0 at maxSpeed before scaling, so
            // faster riding needs less steering to trigger a fall.
            float valMax = 1f - speed / maxSpeed;
            valMax = MathUtils.Scale(valMax, 0, 1, handlerbarDeadZoneFallOff, 1);

            sign = Mathf.Sign(handlebar);
            return speed > startingSpeedForHandlerbarFallOff && Mathf.Abs(handlebar) > valMax;
        }

        private bool CheckLeanSituation()
        {
            if (!checkLean)
            {
                return false;
            }

            // lean is already an absolute value, so sign is -10 unless lean is exactly 0. The
            // factor of 10 makes this torque ten times the ±1 used by the other checks.
            sign = lean > 0 ? -10f : 10f;
            return Mathf.Abs(lean) > 0.95f && ((speed > 22.22f && grip < 0.9f) || (speed > 13.9f && grip < 0.3f));
        }

        private bool CheckCollisionSituation()
        {
            if (!checkCollision)
            {
                return false;
            }

            return vehicle.localImpactVelocity.sqrMagnitude > 123.45f;
        }

        private bool CheckBrakesWithLowGrip()
        {
            if (!checkBrakesWithLowGrip)
            {
                return false;
            }

            sign = 1;
            return speed > 2.78f && grip < 0.71f && (frontBrake > 0.6f || rearBrake > 0.6f);
        }
    }
}
