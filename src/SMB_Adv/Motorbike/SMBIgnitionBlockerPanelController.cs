/*
 * Debug panel that lights the top bar blocker button while the ignition is blocked. Init finds the
 * SMBIgnitionBlockerController in the scene and sets initialized. Only after that does Update poll
 * the controller every frame and switch the notification on or off.
 */
using SMB_Adv.Debug;
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.Motorbike
{
    public class SMBIgnitionBlockerPanelController : SMBDebugPanel
    {

        [SerializeField] private Text textGear;
        [SerializeField] private Text textKey;
        [SerializeField] private Text textKillswitch;
        [SerializeField] private Text textLKickStand;
        [SerializeField] private Text textRKickStand;
        [SerializeField] private SMBTopbarButtonWithNotification topbarBlockerButton;

        private SMBIgnitionBlockerController ignitionController;

        private bool initialized = false;

        protected override void Init()
        {
            // FindObjectOfType returns null when no such component is active in the scene.
            ignitionController = FindObjectOfType<SMBIgnitionBlockerController>();
            initialized = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (initialized)
                UpdateVisualNotification();
        }

        /// <summary>
        /// Requires ignitionController, which Init takes from the scene.
        /// </summary>
        private void UpdateVisualNotification()
        {
            if (ignitionController.IsIgnitionBlocked())
                topbarBlockerButton.SetNotifictonOn();
            else
                topbarBlockerButton.SetNotifictonOff();                
        }
    }
}
