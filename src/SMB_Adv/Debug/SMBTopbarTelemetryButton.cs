/*
 * A top-bar button that turns a VPTelemetry display on and off instead of a linked object. The
 * panels controller passes the vehicle's GameObject to SetTelemtryObject. This class overrides
 * LookForObjectLinked, which Initialize calls, so that it pushes the current isOn into that
 * telemetry component.
 */
using UnityEngine;
using UnityEngine.UI;
using VehiclePhysics;

namespace SMB_Adv.Debug
{
    public class SMBTopbarTelemetryButton : SMBTopbarButton
    {
        VPTelemetry telemetry;
        public void SetTelemtryObject(GameObject goTelemetry)
        {
            telemetry = goTelemetry.GetComponent<VPTelemetry>();
        }

        /// <summary>
        /// Runs from Initialize on Start, so SetTelemtryObject must already have supplied the
        /// telemetry component.
        /// </summary>
        protected override void LookForObjectLinked()
        {
            telemetry.showTelemetry = isOn;
        }

        public void OnClickTelemetry()
        {
            isOn = !isOn;
            if (telemetry)
            {
                telemetry.showTelemetry = isOn;
            }
            else
            {
                UnityEngine.Debug.Log("Telemetry not found.");
            }

            UpdateState();           
        }

        /// <summary>
        /// Hides the base UpdateState, so calls made from this class only recolour and never toggle
        /// a linked object. The inherited Initialize and OnClick still call the base version.
        /// </summary>
        protected void UpdateState()
        {
            if (isOn)
            {
                buttonImage.color = topbarController.colorBarButtonOn;
                buttonText.color = topbarController.colorBarButtonOn;
            }
            else
            {
                buttonImage.color = topbarController.colorBarButtonOff;
                buttonText.color = topbarController.colorBarButtonOff;
            }
        }
    }
}
