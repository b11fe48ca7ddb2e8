/*
 * Shows live lean, handlebar and body-tracking values on slider items every frame so they can be
 * watched while riding. Init copies the three data sources from the panels controller. Update
 * pulls each value from those sources and routes it through the Set methods. Where a dead-zone
 * threshold applies, the Set methods pass it along so each slider is coloured by whether its value
 * lies outside that zone.
 */
using UnityEngine;
using UnityEngine.UI;
using TellaDor.Services;
using SMB_Adv.Dynamics;

namespace SMB_Adv.Debug
{
    public class SMBDynamicsDataPanelController : SMBDebugPanel
    {
        [SerializeField] Toggle toogleReceiving;
        [SerializeField] Toggle toogleBodyFound;
        [SerializeField] Toggle toogleReady;

        [SerializeField] SMBSliderItem bodyRollRaw;
        [SerializeField] SMBSliderItem bodyScreenDelta;
        [SerializeField] SMBSliderItem bodyRollCalibrated;
        [SerializeField] SMBSliderItem bodyRollResult;

        [SerializeField] SMBSliderItem HBTargetPositon;
        [SerializeField] SMBSliderItem HBStrength;

        [SerializeField] SMBSliderItem HBTorqueInput;
        [SerializeField] SMBSliderItem HBTorqueResult;

        [SerializeField] SMBSliderItem motorbikeRollCurrent;
        [SerializeField] SMBSliderItem motorbikeRollTarget;

        ILeanControllerExposedData dynamicsExposedData;
        IHBControllerExposedData handlebarExposedData;
        IBodyTrackingService bodytrackingService;

        private bool initialized = false;

        /// <summary>
        /// Reached through SMBDebugPanel.Init after the panels controller has set its references.
        /// The sources are copied once, so later changes to the controller's fields are not picked
        /// up.
        /// </summary>
        protected override void Init()
        {
            dynamicsExposedData = debugPanelController.leanController;
            handlebarExposedData = debugPanelController.handlebarController;
            bodytrackingService = debugPanelController.bodytrackingController;
            initialized = true;
        }

        private void Update()
        {
            // Nothing runs until Init has set the data sources, which are null before then.
            if (initialized)
            {
                // IsRunning drives the "ready" toggle; toogleReceiving is not updated here.
                SetBodytracktingState(bodytrackingService.BodyFound(), bodytrackingService.IsRunning());
                SetBodyRoll(bodytrackingService.GetRawBodyDelta(), dynamicsExposedData.GetRollInput(), dynamicsExposedData.GetBodyRollDZ(), dynamicsExposedData.GetBodyRollResult(), bodytrackingService.GetScreenDelta());
                SetHBTorque(dynamicsExposedData.GetHBTorqueInput(), dynamicsExposedData.GetHBTorqueDZ(), dynamicsExposedData.GetHBTorqueResult());
                SetBMotorbikeRoll(dynamicsExposedData.GetMotorbikeCurrentRoll(), dynamicsExposedData.GetMotorbikeTargetRoll(), dynamicsExposedData.GetMotorbikeRollDZ());
                SetHBTargetPos(handlebarExposedData.GetHBAutosteeringTargetPosition(), handlebarExposedData.GetDZHBAutosteering());
                SetHBStrength(handlebarExposedData.GetHBHardness());

            }
        }

        public void SetBodytracktingState(bool bodyFound, bool ready)
        {
            toogleBodyFound.isOn = bodyFound;
            toogleReady.isOn = ready;
        }

        /// <summary>
        /// Only the calibrated input is checked against the dead zone. Raw, result and screen delta
        /// get 0, so any nonzero value shows the out-of-zone colour. For example, with deathZone
        /// 0.1 an input of 0.05 shows as inside the zone, while a raw value of 0.05 shows as
        /// outside it.
        /// </summary>
        public void SetBodyRoll(float bodyRollRaw, float bodyRollInput, float deathZone, float bodyRollResult, float screenDetla )
        {
            this.bodyRollRaw.SetSliderValue(bodyRollRaw, 0f);
            bodyRollCalibrated.SetSliderValue(bodyRollInput, deathZone);
            this.bodyRollResult.SetSliderValue(bodyRollResult, 0f);
            this.bodyScreenDelta.SetSliderValue(screenDetla, 0f);
        }
        
        /// <summary>
        /// The input is checked against its dead zone; the result gets 0, so it is coloured as out
        /// of zone whenever it is nonzero.
        /// </summary>
        public void SetHBTorque(float input, float deathZone, float value)
        {
            HBTorqueInput.SetSliderValue(input, deathZone);
            HBTorqueResult.SetSliderValue(value, 0f);
        }
        /// <summary>
        /// Current and target roll share the same dead zone, and each slider switches colour when
        /// its own value goes beyond it in either direction.
        /// </summary>
        public void SetBMotorbikeRoll(float current, float target, float deathZone)
        {
            motorbikeRollCurrent.SetSliderValue(current, deathZone);
            motorbikeRollTarget.SetSliderValue(target, deathZone);
        }
     
        /// <summary>
        /// No dead zone applies to hardness, so only exactly zero shows the in-zone colour.
        /// </summary>
        public void SetHBStrength(float value)
        {
            HBStrength.SetSliderValue(value, 0f);
        }

        public void SetHBTargetPos(float value, float deathZone)
        {
            HBTargetPositon.SetSliderValue(value, deathZone);
        }
    }
}
