/*
 * Drives the event-system and UI input code with simulated Rewired buttons and keys.
 * BabelInputModule moves the selection over generated buttons and submits and cancels on them, a
 * flanked signal raises one edge per press, and a key-bindings component keeps itself in a static
 * list. Menu builds each scene with Rewired not ready, so a test decides when input starts to
 * count by calling SetReady.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rewired;
using TellaDor.Services;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VehicleDynamics;
using Xunit;
using Zenject;

namespace Tests.InputModules
{
    public class UIInputTests
    {
        /// <summary>
        /// Counts cancel events delivered to its object, so a test can check exactly one arrived.
        /// </summary>
        class CancelCounter : MonoBehaviour, ICancelHandler
        {
            public int count;
            public void OnCancel(BaseEventData eventData) => count++;
        }

        /// <summary>
        /// Rewired action ids for the menu directions, submit and cancel.
        /// </summary>
        const int Left = 15, Right = 16, Down = 2, Up = 1, Submit = 45, Cancel = 17;

        // A row of buttons navigated by the event system's BabelInputModule; the core installer
        // binds the services through the scene context, Rewired not yet ready.
        static List<Button> Menu(int count)
        {
            Host.NewScene("menu");
            RewiredHost.Reset();
            RewiredHost.SetReady(false);
            var context = new GameObject("SceneContext").AddComponent<SceneContext>();
            context.Installers = new MonoInstaller[] { context.gameObject.AddComponent<CoreServicesInstaller>() };
            new GameObject("Input").AddComponent<RewiredInputService>();
            var events = new GameObject("EventSystem").AddComponent<EventSystem>();
            events.gameObject.AddComponent<BabelInputModule>();
            var buttons = Enumerable.Range(0, count).Select(i =>
            {
                var b = new GameObject("Button" + i).AddComponent<Button>();
                // Buttons lie on one row 100 units apart along x, so Right and Left step between
                // neighbours.
                b.transform.position = new Vector3(100 * i, 0, 0);
                return b;
            }).ToList();
            events.firstSelectedGameObject = buttons[0].gameObject;
            return buttons;
        }

        /// <summary>
        /// Index of the button the event system has selected, or -1 when it is none of them.
        /// </summary>
        static int Selected(List<Button> buttons) => buttons.FindIndex(b => b.gameObject == EventSystem.current.currentSelectedGameObject);

        [Fact]
        public void BabelNavigatesSubmitsAndCancelsOnceTheInputServiceIsReady()
        {
            var buttons = Menu(3);
            int clicks = 0;
            buttons[1].onClick.AddListener(() => clicks++);
            var cancels = buttons[1].gameObject.AddComponent<CancelCounter>();
            // Right is held over two frames while Rewired is not ready, and the selection must
            // stay on button 0.
            Rig.Button(Right, true);
            Rig.Step(2);
            Assert.Equal(0, Selected(buttons));

            RewiredHost.SetReady(true);
            // The button is released for a frame and pressed again, so the module sees a fresh
            // press after the service became ready; that single press moves to button 1.
            Rig.Button(Right, false);
            Rig.Step();
            Rig.Button(Right, true);
            Rig.Step();
            Assert.Equal(1, Selected(buttons));

            Rig.Button(Right, false);
            // Submit and then Cancel each reach the selected button 1 once, each press in its own
            // frame.
            Rig.Button(Submit, true);
            Rig.Step();
            Rig.Button(Cancel, true);
            Rig.Step();
            Assert.Equal((1, 1), (clicks, cancels.count));
        }

        [Fact]
        public void BabelMovesOncePerPressOfEachDirection()
        {
            // A 3x3 grid: a held button that moved more than once would skip a square.
            var buttons = Menu(9);
            // Lays the nine buttons out in rows of three, index i at column i % 3 and row i / 3,
            // with rows growing upward in y.
            for (int i = 0; i < 9; i++)
                buttons[i].transform.position = new Vector3(100 * (i % 3), 100 * (i / 3), 0);
            RewiredHost.SetReady(true);
            Rig.Step();
            // From 0 at the bottom left, the path goes right to 1 and 2, up to 5 and 8, left to 7
            // and 6, then down to 3 and back to 0. Each direction is held for 40 frames and
            // released for one before the next press, so any repeat while held would leave this
            // path.
            int[] expected = { 1, 2, 5, 8, 7, 6, 3, 0 };
            int[] directions = { Right, Right, Up, Up, Left, Left, Down, Down };
            for (int i = 0; i < directions.Length; i++)
            {
                Rig.Button(directions[i], true);
                Rig.Step(40);
                Assert.Equal(expected[i], Selected(buttons));
                Rig.Button(directions[i], false);
                Rig.Step();
            }
        }

        [Fact]
        public void FlankedSignalModuleRaisesItsEdgeOncePerSpacePress()
        {
            var r = Rig.Build(new FlankedSignalTestInputModule());
            Rig.Step();
            // The module's private _testingFlankedSignal is read after the first frame, and its
            // OnHigh event counts rising edges.
            var signal = (FilteredSignalEdge)Rig.Get(r.vehicle.inputModules[0], "_testingFlankedSignal");
            int edges = 0;
            signal.OnHigh += () => edges++;
            Host.SetKey(KeyCode.Space, true);
            // Space held for three frames raises a single edge; a release frame followed by a new
            // press raises the second.
            Rig.Step(3);
            Assert.Equal(1, edges);
            Host.SetKey(KeyCode.Space, false);
            Rig.Step();
            Host.SetKey(KeyCode.Space, true);
            Rig.Step();
            Assert.Equal(2, edges);
        }

        [Fact]
        public void UIKeyBindingsListsItselfWhileEnabled()
        {
            Host.NewScene("bindings");
            // The component's private static mList holds the registered instances and is read by
            // reflection.
            var list = (System.Collections.IList)typeof(JALTALOR_UIKeyBindings).GetField("mList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var bindings = new GameObject("Bindings").AddComponent<JALTALOR_UIKeyBindings>();
            Rig.Step();
            Assert.Contains(bindings, list.Cast<object>());
            // Disabling removes it at once with no frame run; destroying it while enabled removes
            // it by the end of the next frame.
            bindings.enabled = false;
            Assert.DoesNotContain(bindings, list.Cast<object>());
            bindings.enabled = true;
            UnityEngine.Object.Destroy(bindings.gameObject);
            Rig.Step();
            Assert.DoesNotContain(bindings, list.Cast<object>());
        }
    }
}
