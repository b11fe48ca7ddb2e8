/*
 * Shared on and off colours that top-bar buttons read each time they apply their state.
 */
using UnityEngine;
using UnityEngine.UI;
using SMB_Adv.Dynamics;

namespace SMB_Adv.Debug
{
    public class SMBTopbarController : MonoBehaviour
    {
        [HideInInspector]
        public Color32 colorBarButtonOn;
        [HideInInspector]
        public Color32 colorBarButtonOff;
    }
}
