using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    /// <summary>
    /// Scene references of the ID login screen.
    /// </summary>
    public class HDES_CIPLogin : AbstractHComponentDescriptor
    {
        public TMP_InputField CIPInputField;
        public Button AcceptButton;
        public GameObject InfoHelpGroup;
        public TMP_Text UserText;
        public TMP_Text IncorrectCIPFormat;
        public string FsmAcceptEvent;
    }
}
