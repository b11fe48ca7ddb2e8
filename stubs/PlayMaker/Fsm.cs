// Stand-in for the state machine of the PlayMaker visual scripting package (not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmEvent
    {
        public string Name { get; }
        public FsmEvent(string name) { Name = name; }
    }

    // One active state at a time: the host enters a state with its actions, the owner runs
    // OnUpdate each frame, events are recorded and raised for the host to react to.
    public class Fsm
    {
        public const string FinishedEvent = "FINISHED";

        private readonly List<FsmStateAction> actions = new List<FsmStateAction>();
        private int stateVersion;
        private bool finishedSent;

        public string Name { get; set; } = "FSM";
        public GameObject GameObject { get; set; }
        public List<string> SentEvents { get; } = new List<string>();
        public event Action<string> EventSent;

        public IReadOnlyList<FsmStateAction> ActiveActions { get { return actions; } }

        public void EnterState(params FsmStateAction[] stateActions)
        {
            ExitState();
            int version = stateVersion;
            actions.AddRange(stateActions);
            foreach (var action in stateActions)
                action.Init(this);
            foreach (var action in stateActions)
            {
                if (version != stateVersion)
                    return;
                action.OnEnter();
            }
            CheckFinished(version);
        }

        public void ExitState()
        {
            stateVersion++;
            finishedSent = false;
            var old = actions.ToArray();
            actions.Clear();
            foreach (var action in old)
                action.OnExit();
        }

        public void Update()
        {
            int version = stateVersion;
            foreach (var action in actions.ToArray())
            {
                if (version != stateVersion)
                    return;
                if (!action.Finished)
                    action.OnUpdate();
            }
            CheckFinished(version);
        }

        private void CheckFinished(int version)
        {
            if (version != stateVersion || finishedSent || actions.Count == 0 || actions.Exists(a => !a.Finished))
                return;
            finishedSent = true;
            Event(FinishedEvent);
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
                Event(fsmEvent.Name);
        }

        public void Event(string eventName)
        {
            SentEvents.Add(eventName);
            EventSent?.Invoke(eventName);
        }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; private set; }
        public GameObject Owner { get { return Fsm?.GameObject; } }
        public bool Finished { get; private set; }

        internal void Init(Fsm fsm)
        {
            Fsm = fsm;
            Finished = false;
        }

        public void Finish() { Finished = true; }

        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnExit() { }
    }
}
