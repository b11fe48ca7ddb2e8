/*
 * Drives the two-wheel vehicle from the rider's inputs by writing into the vehicle's input data
 * channel. Start runs Init, which finds the vehicle if none is assigned, sets up inputs and
 * outputs, the starting gears and the sub-controllers, and points the cameras at the vehicle. Each
 * frame, Update reads the inputs, then writes throttle and brakes and applies the ignition
 * blocker; FixedUpdate writes steering. Inputs are scaled by 10000 into integers, so 0.5 becomes
 * 5000.
 */
using SMB_Adv.Debug;
using SMB_Adv.Dynamics;
using SMB_Adv.IO;
using UnityEngine;

namespace SMB_Adv.Motorbike
{
    public class SMBMotorbikeController : MonoBehaviour
    {
    

        public enum KeyPosition
        {
            /// <summary>
            /// Lock is -1, On is 0 and Start is 1; the value is written straight into the Key
            /// input.
            /// </summary>
            Lock = -1, On, Start
        }


        public SMBIgnitionBlockerController ignitionBlockerController;
        [HideInInspector] public SMBInput inputs;
        [HideInInspector] public SMBOutput outputs;
        public SMBBabelController babelController;
        public LeanController leanController;
        public SMBRumbleController rumbleController;

        [SerializeField] private bool allowIgnitioBlocking;
        [SerializeField] private VehiclePhysics.VPTwoWheelController vehicle;
        [SerializeField] private VehiclePhysics.VPCameraController cameraController;
        [SerializeField] private SMBSmoothFollow smoothFollowController;
        [SerializeField] private SMBPermanentDrivingPanelController permanentDrivingPanelControler;
        [SerializeField] private SMBSmoothFollow cameraSmoothFollowFront;
        [SerializeField] private SMBSmoothFollow cameraSmoothFollowBack;

        private int[] inputData;
        private int[] vehicleData;



        private void Start()
        {
            Init();
        }

        private void Init()
        {
            if (!vehicle)
            {
                vehicle = FindObjectOfType<VehiclePhysics.VPTwoWheelController>();
            }

            if (vehicle)
            {
                InputAndOutputInit();
                vehicle.gameObject.SetActive(true);
                inputData = vehicle.data.Get(VehiclePhysics.Channel.Input);
                vehicleData = vehicle.data.Get(VehiclePhysics.Channel.Vehicle);
                // Starting values for the manual and automatic gear inputs.
                inputData[VehiclePhysics.InputData.ManualGear] = 0;
                inputData[VehiclePhysics.InputData.AutomaticGear] = 4;
                babelController.Init();
                rumbleController.Init();
                ignitionBlockerController.Init();
                cameraController.target = vehicle.transform;
                cameraSmoothFollowFront.target = vehicle.transform;
                cameraSmoothFollowBack.target = vehicle.transform;
                UnityEngine.Debug.Log("SMBMotorbikeController initialized");
            }
            else
            {
                UnityEngine.Debug.Log("SMBMotorbikeController initialized error: Vehicle not found.");
            }
        }

        /// <summary>
        /// A missing SMBInput is only logged and setup goes on. A missing SMBOutput is logged and
        /// stops before outputs.Init.
        /// </summary>
        private void InputAndOutputInit()
        {
            inputs = FindObjectOfType<SMBInput>();
            if (!inputs)
                UnityEngine.Debug.LogError("Inputs not found!");

            outputs = FindObjectOfType<SMBOutput>();
            if (!outputs)
            {
                UnityEngine.Debug.LogError("Outputs not found!");
                return;
            }
            outputs.Init();
        }


        // Update is called once per frame
        void Update()
        {
            // Inputs are read first, so throttle and brakes below use this frame's values.
            inputs.InputUpdate();
            UpdateThrottleAndBreak();
            UpdateIgnitionBlocker();
        }

        private void FixedUpdate()
        {
            UpdateSteer();
        }

        private void UpdateThrottleAndBreak()
        {
            // The front brake goes to Brake and the rear brake to Handbrake. The int cast
            // truncates toward zero, so 0.12345 gives 1234.
            inputData[VehiclePhysics.InputData.Throttle] = (int)(inputs.Throttle * 10000.0f);
            inputData[VehiclePhysics.InputData.Brake] = (int)(inputs.FrontBrake * 10000.0f);
            inputData[VehiclePhysics.InputData.Handbrake] = (int)(inputs.RearBrake * 10000.0f);
        }

        private void UpdateSteer()
        {
            // Written in FixedUpdate, so steering follows the physics step rather than the frame
            // rate.
            inputData[VehiclePhysics.InputData.Steer] = (int)(inputs.Steer * 10000.0f);
        }

        private void UpdateIgnitionBlocker()
        {
            // Forces Lock only while blocked and while blocking is allowed. It never sets the key
            // back, so clearing a blocker leaves the key at Lock until something else writes the
            // Key input.
            if (ignitionBlockerController.IsIgnitionBlocked() && allowIgnitioBlocking)
                inputData[VehiclePhysics.InputData.Key] = (int)KeyPosition.Lock;
        }



        /// <summary>
        /// Sets the key to Start only when blocking is off or nothing blocks, and the rear brake
        /// signal from babelController is above 0.5. Otherwise the key is left as it is.
        /// </summary>
        public void Ignition()
        {
            if (!allowIgnitioBlocking || !ignitionBlockerController.IsIgnitionBlocked())
            {
                if (babelController.GetAnalogicSignalValue(BabelSignal.RearBrake) > 0.5f)
                    inputData[VehiclePhysics.InputData.Key] = (int)KeyPosition.Start;
            }
            else
            {
                UnityEngine.Debug.Log("Ignition blocked.");
            }
        }

        public void RequestGear(int gear)
        {
            inputData[VehiclePhysics.InputData.ManualGear] = gear;
        }

        public VehiclePhysics.VPTwoWheelController GetVehicle() => vehicle;

        private void OnApplicationQuit()
        {
            babelController.CloseBabel();   
        }
    }
}
