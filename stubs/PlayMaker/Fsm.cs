// Stand-in for the state machine of the PlayMaker visual scripting package (not available here).
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class FsmEvent
    {
        public string Name { get; }
        public FsmEvent(string name) { Name = name; }
    }

    // One active state at a time: the host enters a state with its actions, the owner runs
    // OnUpdate each frame, sent events are recorded.
    public class Fsm
    {
        public const string FinishedEvent = "FINISHED";

        private readonly List<FsmStateAction> actions = new List<FsmStateAction>();
        private int stateVersion;
        private bool finishedSent;

        public string Name { get; set; } = "FSM";
        public List<string> SentEvents { get; } = new List<string>();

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
            actions.Clear();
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

        /// <summary>
        /// This stub only records the name in SentEvents, while PlayMaker's Fsm.Event fires the
        /// event and can move the machine to another state.
        /// </summary>
        public void Event(string eventName)
        {
            SentEvents.Add(eventName);
        }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; private set; }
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
    }
}
