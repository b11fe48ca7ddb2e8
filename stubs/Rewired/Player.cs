// Stand-in for the Rewired input system's Player, its controllers and input events (not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// The host pushes values in through SetValue; unlike Rewired, which reads controllers in its
    /// update loop, a change fires the matching press or release delegates at once, inside that
    /// call, whatever update loop they were registered for.
    /// </summary>
    public struct InputActionEventData
    {
        public Player player;
        public int actionId;
        public InputActionEventType eventType;
        public UpdateLoopType updateLoop;
    }

    public enum UpdateLoopType
    {
        Update
    }

    public enum InputActionEventType
    {
        ButtonJustPressed,
        ButtonJustReleased
    }

    public class Controller
    {
    }

    public class CustomController : Controller
    {
    }

    public class Player
    {
        private class ActionState
        {
            public float value;
            public int pressedFrame = int.MinValue;
        }

        private class Subscription
        {
            public Action<InputActionEventData> callback;
            public UpdateLoopType updateLoop;
            public InputActionEventType eventType;
            public int actionId;
        }

        private readonly Dictionary<int, ActionState> actions = new Dictionary<int, ActionState>();
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public int id { get; }
        public string name { get; }
        public ControllerHelper controllers { get; } = new ControllerHelper();

        public Player(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        private ActionState State(int actionId)
        {
            if (!actions.TryGetValue(actionId, out var state))
                actions[actionId] = state = new ActionState();
            return state;
        }

        /// <summary>
        /// The value comes back exactly as the host set it; Rewired's calibration, dead zones and
        /// input behaviors are not applied here.
        /// </summary>
        public float GetAxis(int actionId) { return State(actionId).value; }
        public bool GetButton(int actionId) { return State(actionId).value != 0f; }

        // A press set between frames shows as down in the next frame (and at once to direct queries).
        public bool GetButtonDown(int actionId)
        {
            var state = State(actionId);
            return state.value != 0f && Time.frameCount - state.pressedFrame <= 1;
        }

        internal void SetValue(int actionId, float value)
        {
            var state = State(actionId);
            bool was = state.value != 0f;
            state.value = value;
            bool now = value != 0f;
            if (was == now)
                return;
            if (now)
                state.pressedFrame = Time.frameCount;
            var type = now ? InputActionEventType.ButtonJustPressed : InputActionEventType.ButtonJustReleased;
            foreach (var s in subscriptions.ToArray())
            {
                if (s.actionId == actionId && s.eventType == type)
                    s.callback(new InputActionEventData { player = this, actionId = actionId, eventType = type, updateLoop = s.updateLoop });
            }
        }

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
        {
            subscriptions.Add(new Subscription { callback = callback, updateLoop = updateLoop, eventType = eventType, actionId = actionId });
        }

        public void RemoveInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
        {
            subscriptions.RemoveAll(s => s.callback == callback && s.updateLoop == updateLoop && s.eventType == eventType && s.actionId == actionId);
        }

        public sealed class ControllerHelper
        {
            // Controllers come from Rewired's editor data, which is not here: none is configured, so none is found.
            public T GetControllerWithTag<T>(string tag) where T : Controller { return null; }
        }
    }
}
