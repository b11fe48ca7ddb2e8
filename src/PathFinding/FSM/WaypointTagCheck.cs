/*
 * Tests whether the waypoint at a given index of a path carries a given tag, storing the result
 * and sending one of two events. It runs once on entry, or every frame when everyFrame is set.
 */
using System;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

namespace PathFinding.FSM {
    [ActionCategory("Path Finding")]
    public class WaypointTagCheck : FsmStateAction {

        public FsmString tag;

        [UIHint(UIHint.Variable), RequiredField]
        public FsmInt index;

        [RequiredField, ObjectType(typeof(PathBridge))]
        public FsmObject pathBridge;

        public FsmEvent hasTagEvent;
        public FsmEvent notHasTagEvent;

        [UIHint(UIHint.Variable)]
        [Tooltip("Store the true/false result in a bool variable.")]
        public FsmBool storeResult;

        public bool everyFrame;

        public WaypointPath Path { get; private set; }

        /// <summary>
        /// Clears all fields so a fresh action starts unset; DoCheckTag tolerates the null
        /// storeResult and events.
        /// </summary>
        public override void Reset() {
            tag = null;
            index = null;
            pathBridge = null;
            hasTagEvent = null;
            notHasTagEvent = null;
            storeResult = null;
            everyFrame = false;
        }

        public override void OnEnter() {
            Path = (pathBridge.Value as PathBridge).Path;
            DoCheckTag();
            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate() {
            DoCheckTag();
        }

        private void DoCheckTag() {
            bool result = CheckTag();
            // Each output is optional: the result is stored and an event sent only where a
            // variable or event is assigned.
            if (storeResult != null) {
                storeResult.Value = result;
            }
            if (result && hasTagEvent != null) {
                Fsm.Event(hasTagEvent);
            } else if (!result && notHasTagEvent != null) {
                Fsm.Event(notHasTagEvent);
            }
        }

        private bool CheckTag() {
            // An index past the end yields false rather than an error, e.g. index 3 on a
            // three-waypoint path.
            if (index.Value > Path.Length - 1) {
                return false;
            }
 
            if (Path.waypoints[index.Value].tags.Contains(tag.Value)) {
                return true;
            }

            return false;
        }

    }
}
