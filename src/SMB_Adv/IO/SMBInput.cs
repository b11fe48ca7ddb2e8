/*
 * Turns rider controls into throttle, brake, steering and handlebar-torque values, and triggers
 * ignition. The owner must call InputUpdate each step. It runs ignition, then throttle and brakes,
 * then steering, then handlebar torque. Each step reads either the Babel controller or, when
 * isBabelEnabled is off, joystick and keyboard axes. The results are exposed as properties with
 * private setters for other code to poll.
 */
using UnityEngine;
using UnityEngine.UI;
using SMB_Adv.Motorbike;
using SMB_Adv.Dynamics;

namespace SMB_Adv.IO
{
    public class SMBInput : MonoBehaviour
    {
        [SerializeField] SMBMotorbikeController motorbikeController;
        [SerializeField] SMBBabelController babelController;
        [SerializeField] LeanController dynamicsController;

        [SerializeField] HandlebarController handlebarController;
        [SerializeField] bool handlebarAllwaysCentered = false;
        [SerializeField] bool handlebarSteerControlledByRoll;
        [SerializeField] bool rollWithBodyTracking;
        [SerializeField] bool isBabelEnabled;

        [SerializeField] Slider sliderRollInput;
        [SerializeField] Text textRollInput;

        public float Throttle { get; private set; }
        public float FrontBrake { get; private set; }
        public float RearBrake { get; private set; }
        public float Steer { get; private set; }
        public float Roll { get; private set; }
        public float HBTorque { get; private set; }

        [Range(0f, 1f)]    
        [SerializeField] float nRearBrakePercent;

        public void InputUpdate() {
            UpdateIgnition();
            UpdateThrottleAndBreak();
            UpdateHBSteer();
            UpdateHBTorque();
        }

        void UpdateThrottleAndBreak()
        {
            // If Babel disabled, use debug input
            if (!isBabelEnabled)
            {
                // One axis carries both controls: positive values are throttle and negative values
                // are front brake, so -0.4 gives FrontBrake 0.4 and Throttle 0.
                float input = Input.GetAxis("Joy1Axis3");

                // Both are reset on each call so that at most one is nonzero; RearBrake is not
                // touched on this path.
                Throttle = FrontBrake = 0f;

                if (input > 0f)
                {
                    Throttle = input;
                }
                else if (input < 0f)
                {
                    FrontBrake = -input;
                }
                return;
            } else {
                Throttle = babelController.GetAnalogicSignalValue(BabelSignal.Throttle);
                // On the Babel path, front and rear brake are read from separate Babel signals.
                RearBrakingDistribution(nRearBrakePercent);
                return;
            }
           
          
            
        }

        void RearBrakingDistribution(float nRearBrakePercent)
        {
            float frontInput = babelController.GetAnalogicSignalValue(BabelSignal.FrontBrake);
            float rearInput  = babelController.GetAnalogicSignalValue(BabelSignal.RearBrake);
           
            FrontBrake = frontInput;
            RearBrake = rearInput;
        }

        void UpdateHBSteer()
        {
            // Steering sources are checked in priority order: centred first, then the roll-driven
            // autosteer target, then Babel or debug input.
            if (handlebarAllwaysCentered)
            {
                Steer = 0f;
                return;
            }

            if (handlebarSteerControlledByRoll)
            {
                Steer = handlebarController.GetHBAutosteeringTargetPosition();
                return;
            }

            // If Babel disabled, use debug input
            if (!isBabelEnabled)
            {
                Steer = Input.GetAxis("Horizontal");
            }
            else
            {
                // The Babel steer signal is mapped from 0–1 to -1–1 and clamped, so 0.25 gives
                // -0.5.
                Steer = Tools.Scale(babelController.GetAnalogicSignalValue(BabelSignal.Steer), 0f, 1f, -1f, 1f);
            }
        }

       


         public  float GetInputRoll()
        {
            return Roll;
        }


        void UpdateHBTorque()
        {
            // If Babel enabled, use Babel input
            if (isBabelEnabled)
            {
                // Uses the same 0–1 to -1–1 mapping as steering, so 0.5 gives 0.
                HBTorque = Tools.ScaleMinus1To1(babelController.GetAnalogicSignalValue(BabelSignal.HBToque));
            }
            else
            {
                HBTorque = Input.GetAxis("Joy1Axis4");
            }
        }

        public float GetInputHBTorque()
        {
            return HBTorque;
        }

        float FIFTH_GEAR = 0.9f;
        float FOURTH_GEAR = 0.7f;
        float THIRD_GEAR = 0.5f;
        float SECOND_GEAR = 0.3f;
        float FIRST_GEAR = 0.1f;

        /// <summary>
        /// Maps a 0–1 gear value to a gear from 0 to 5 using lower thresholds: 0.75 gives 4,
        /// exactly 0.3 gives 2, and 0.05 gives 0.
        /// </summary>
        int GetDesiredGear(float inputGear)
        {
            int desiredGear = 0;//Neutral
            if (inputGear >= FIFTH_GEAR)
            {
                desiredGear = 5;
            }
            else if (inputGear >= FOURTH_GEAR)
            {
                desiredGear = 4;
            }
            else if (inputGear >= THIRD_GEAR)
            {
                desiredGear = 3;
            }
            else if (inputGear >= SECOND_GEAR)
            {
                desiredGear = 2;
            }
            else if (inputGear >= FIRST_GEAR)
            {
                desiredGear = 1;
            }
            else
            {
                desiredGear = 0;
            }
            return desiredGear;
        }




       void UpdateIgnition()
       {
            // If Babel enabled, use Babel input
            if (isBabelEnabled)
            {
                // With Babel, the ignition signal is checked on every call, so Ignition runs on
                // each frame the signal is true; the joystick button fires once per press.
                if (babelController.GetBoolSignalValue(BabelSignal.Ignition))
                {
                    Ignition();
                }
            }
            // If Babel disabled, use joystick input
            else if (Input.GetKeyDown(KeyCode.Joystick1Button2))
            {
                Ignition();
            }
        }

        void Ignition()
        {
            motorbikeController.Ignition();
        }
    }

}
