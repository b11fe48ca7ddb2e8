/*
 * Adds a notification image to a top-bar button; the image switches between two colours set on
 * this component, independent of the button's on/off state.
 */
using UnityEngine;
using UnityEngine.UI;
using VehiclePhysics;

namespace SMB_Adv.Debug
{
    public class SMBTopbarButtonWithNotification : SMBTopbarButton
    {
        [SerializeField] Color32 colorBarButtonOn;
        [SerializeField] Color32 colorBarButtonOff;
        [SerializeField] Image notificationImage;


        public void SetNotifictonOn()
        {
            notificationImage.color = colorBarButtonOn;
        }

        public void SetNotifictonOff()
        {
            notificationImage.color = colorBarButtonOff;
        }
    }
}
