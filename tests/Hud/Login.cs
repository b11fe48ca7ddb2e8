/*
 * Tests for the ID login screen: the label is chosen from screen data, Accept stores the typed ID
 * in the session, and the login FSM receives its event. Descriptor builds the layout together with
 * a PlayMakerFSM named "Login", whose sent events the tests read, and an EventSystem for selection
 * checks. Show loads it through the Loader with student or instructor data.
 */
using Rewired;
using TellaDor.HUD;
using TellaDor.HUD.DataObject;
using TellaDor.Services;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests.Hud
{
    public class Login
    {
        // The ID login layout, with the login FSM and the event system it works with.
        public static HDES_CIPLogin Descriptor()
        {
            new GameObject("LoginFsm").AddComponent<PlayMakerFSM>().FsmName = "Login";
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var d = new GameObject("login").AddComponent<HDES_CIPLogin>();
            d.CIPInputField = new GameObject("field").AddComponent<TMP_InputField>();
            d.AcceptButton = new GameObject("accept").AddComponent<Button>();
            d.InfoHelpGroup = new GameObject("help");
            d.UserText = new GameObject("user").AddComponent<TextMeshProUGUI>();
            d.IncorrectCIPFormat = new GameObject("wrong").AddComponent<TextMeshProUGUI>();
            // The warning starts hidden, so the empty-ID test can tell that Accept showed it.
            d.IncorrectCIPFormat.gameObject.SetActive(false);
            d.FsmAcceptEvent = "ACCEPT";
            return d;
        }

        static (SceneContext, HDES_CIPLogin) Show(bool student)
        {
            // Both label texts are supplied through the localization file, so the expected label
            // shows which branch was chosen.
            var context = Kit.Scene("", "Locution_0064=Student ID\nLocution_0063=Instructor ID");
            var loader = new GameObject("screen").AddComponent<Loader>();
            var d = Descriptor();
            Host.Step();
            loader.Load(d.gameObject, new InfoScreenData { IsStudent = student });
            return (context, d);
        }

        static System.Collections.Generic.List<string> Sent() => Object.FindObjectOfType<PlayMakerFSM>().Fsm.SentEvents;

        [Fact]
        public void AcceptStoresTheStudentIdAndSendsTheLoginEvent()
        {
            var (context, d) = Show(true);
            Assert.Equal("Student ID", d.UserText.text);

            // The help group is expected to stay active after an ID is typed.
            d.CIPInputField.text = "12345";
            Assert.True(d.InfoHelpGroup.activeSelf);
            d.AcceptButton.onClick.Invoke();

            var session = context.Container.Resolve<IContextService>();
            Assert.Equal("12345", session.CurrentStudent.CIP);
            // Only the student's ID is set; the instructor's stays null.
            Assert.Null(session.CurrentInstructor.CIP);
            Assert.Equal(new[] { "ACCEPT" }, Sent());
        }

        [Fact]
        public void InstructorLabelEmptyIdWarningAndReturnButton()
        {
            var (context, d) = Show(false);
            Assert.Equal("Instructor ID", d.UserText.text);
            // An empty ID shows the format warning and sends no FSM event.
            d.AcceptButton.onClick.Invoke();
            Assert.True(d.IncorrectCIPFormat.gameObject.activeSelf);
            Assert.Empty(Sent());

            // Button 45 of player 0 selects nothing while the input field is inactive; it is
            // released and pressed again after activation, so the second press is a new one that
            // selects Accept.
            RewiredHost.SetButton(0, 45, true);
            Assert.Null(EventSystem.current.currentSelectedGameObject);
            RewiredHost.SetButton(0, 45, false);
            d.CIPInputField.ActivateInputField();
            RewiredHost.SetButton(0, 45, true);
            Assert.Same(d.AcceptButton.gameObject, EventSystem.current.currentSelectedGameObject);

            d.CIPInputField.text = "9";
            d.AcceptButton.onClick.Invoke();
            Assert.Equal("9", context.Container.Resolve<IContextService>().CurrentInstructor.CIP);
        }
    }
}
