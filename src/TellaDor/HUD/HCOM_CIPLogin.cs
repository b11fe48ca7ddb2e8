/*
 * Login step that asks a student or an instructor to type a CIP. InitializeComponent must run
 * before ShowComponent, because it stores the HDES_CIPLogin descriptor and wires the field, the
 * accept button and the input-service subscription. ShowComponent clears the field and picks the
 * prompt from InfoScreenData.IsStudent. Accepting a non-empty value writes it to the current
 * student or instructor in the context, then removes the listeners and sends the descriptor's
 * accept event to the login PlayMaker FSM. An empty value shows the format error instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TellaDor.Services;
using TellaDor.HUD.DataObject;
using Zenject;
using TMPro;
using Rewired;

namespace TellaDor.HUD
{
    public class HCOM_CIPLogin : AbstractHComponent
    {
        [Inject] private IContextService _contextService;
        [Inject] private FsmFactory _playmakerFsmGameObject;
        [Inject] private ILocalizationService _localization;
        [Inject] private IInputService _inputService;

        protected HDES_CIPLogin cipLoginDescriptor;

        private bool _isStudent;

        private PlayMakerFSM _loginFsm;

        [Inject]
        private void ResolveDependencies()
        {
            // Zenject calls [Inject] methods after injecting fields, so the FSM factory is already
            // set here; GetComponent can still yield null, which SaveCIPInContext checks before
            // sending the event.
            _loginFsm = _playmakerFsmGameObject.GetLoginFsm().GetComponent<PlayMakerFSM>();
        }

        /// <summary>
        /// The descriptor must be an HDES_CIPLogin; for any other type the cast gives null and the
        /// listener setup below fails.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);

            cipLoginDescriptor = descriptor as HDES_CIPLogin;

            cipLoginDescriptor.CIPInputField.onValueChanged.AddListener(delegate(string s)
            {
                FocusInput();
            });

            cipLoginDescriptor.AcceptButton.GetComponent<Button>().onClick.AddListener(SaveCIPInContext);
            _inputService.SubscribeButtonPressed(ReturnButtonPressed, 45);
        }

        /// <summary>
        /// screenData must be an InfoScreenData, since the direct cast throws for any other type.
        /// </summary>
        public override void ShowComponent(object screenData)
        {
            InfoScreenData data = (InfoScreenData)screenData;

            _isStudent = data.IsStudent;

            cipLoginDescriptor.CIPInputField.text = string.Empty;
            cipLoginDescriptor.InfoHelpGroup.SetActive(false);
            // The student and instructor prompts use different localization keys, chosen by the
            // flag just stored.
            cipLoginDescriptor.UserText.text = _localization.Get(_isStudent ? "Locution_0064" : "Locution_0063");
        }

        /// <summary>
        /// The CIP is written to the context before the FSM event is sent. Listeners are removed
        /// only when the FSM exists, so without an FSM the screen keeps reacting to input.
        /// </summary>
        private void SaveCIPInContext()
        {
            if (ValidateCIP(cipLoginDescriptor.CIPInputField.text))
            {
                if (_isStudent)
                {
                    _contextService.CurrentStudent.CIP = cipLoginDescriptor.CIPInputField.text;
                }
                else
                {
                    _contextService.CurrentInstructor.CIP = cipLoginDescriptor.CIPInputField.text;
                }

                if (_loginFsm != null)
                {
                    RemoveListeners();
                    _loginFsm.SendEvent(cipLoginDescriptor.FsmAcceptEvent);
                }
            }
            else
            {
                cipLoginDescriptor.CIPInputField.text = string.Empty;
                cipLoginDescriptor.InfoHelpGroup.SetActive(false);
                cipLoginDescriptor.IncorrectCIPFormat.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Only rejects null or empty text: "" fails, while "   " passes because whitespace is not
        /// trimmed.
        /// </summary>
        public bool ValidateCIP(string CIP)
        {
            return CIP != null && CIP.Equals(string.Empty) == false;
        }

        /// <summary>
        /// Runs on every character change, so typing hides a shown format error and brings the help
        /// back.
        /// </summary>
        private void FocusInput()
        {
            cipLoginDescriptor.InfoHelpGroup.SetActive(true);
            cipLoginDescriptor.IncorrectCIPFormat.gameObject.SetActive(false);
        }

        private void UnfocusInput()
        {
            cipLoginDescriptor.InfoHelpGroup.SetActive(false);
            EventSystem.current.SetSelectedGameObject(cipLoginDescriptor.AcceptButton.gameObject);
        }

        private void RemoveListeners()
        {
            cipLoginDescriptor.CIPInputField.onEndEdit.RemoveAllListeners();
            cipLoginDescriptor.CIPInputField.onValueChanged.RemoveAllListeners();
            cipLoginDescriptor.AcceptButton.GetComponent<Button>().onClick.RemoveAllListeners();

            // Unsubscribing needs the same handler and id used in InitializeComponent, or the old
            // subscription stays.
            _inputService.UnsubscribeButtonPressed(ReturnButtonPressed, 45);
        }

        /// <summary>
        /// Acts only while the input field has focus; otherwise the button press is ignored here.
        /// </summary>
        private void ReturnButtonPressed(InputActionEventData eventData)
        {
            if (cipLoginDescriptor.CIPInputField.isFocused)
            {
                UnfocusInput();
            }
        }
    }
}
