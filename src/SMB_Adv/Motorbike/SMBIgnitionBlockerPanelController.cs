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
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Requires ignitionController to be set first; nothing in this class assigns it, so a call
        /// throws.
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
