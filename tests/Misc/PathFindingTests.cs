/*
 * Runs the PlayMaker path-finding actions in a small scene. Scene places a MovementController
 * walker at the origin, a PathBridge whose children are the waypoints, and an FSM, replacing the
 * three fields on each call. Each test enters one action state, runs frames and checks the walker,
 * the action's output variables and the events the FSM sent. StepUntil steps frame by frame until
 * an event appears, and the speeds and distances checked agree with 0.02 s of movement per frame.
 */
using HutongGames.PlayMaker;
using PathFinding;
using PathFinding.FSM;
using UnityEngine;
using Xunit;

namespace Tests.Misc
{
    public class PathFindingTests
    {
        private Fsm fsm;
        private MovementController walker;
        private PathBridge bridge;

        // A walker at the origin, a path of child waypoints (the second tagged "Stop") and an FSM
        // component that runs the active state each frame.
        private void Scene(params Vector3[] points)
        {
            Host.NewScene("paths");
            walker = new GameObject("walker").AddComponent<MovementController>();
            bridge = new GameObject("path").AddComponent<PathBridge>();
            for (int i = 0; i < points.Length; i++)
            {
                GameObject waypoint = new GameObject("waypoint" + i);
                waypoint.transform.position = points[i];
                waypoint.transform.SetParent(bridge.transform);
                // Only the second waypoint gets the Stop tag, which WaypointTagCheck looks for.
                if (i == 1)
                    waypoint.tag = "Stop";
            }
            fsm = new GameObject("fsm").AddComponent<PlayMakerFSM>().Fsm;
        }

        /// <summary>
        /// Returns the frames run before fsmEvent shows among the sent events, or maxFrames if it
        /// never does, so callers check the result stays below 500. An event already present gives
        /// 0 with no frame run.
        /// </summary>
        private int StepUntil(string fsmEvent, int maxFrames = 500)
        {
            int frames = 0;
            while (!fsm.SentEvents.Contains(fsmEvent) && frames < maxFrames)
            {
                Host.Step();
                frames++;
            }
            return frames;
        }

        /// <summary>
        /// Builds a PathFollower on the current scene at 5 units and 720 degrees per second, with
        /// fresh output variables the test reads back.
        /// </summary>
        private PathFollower Follower(bool looping)
        {
            return new PathFollower
            {
                pathBridge = bridge, movementControllerContainer = walker, completeEvent = new FsmEvent("complete"),
                speed = 5f, angularSpeed = 720f, isLooping = looping,
                currentSpeed = new FsmFloat(), currentPathIndex = new FsmInt(), distanceToNextWaypoint = new FsmFloat()
            };
        }

        [Fact]
        public void PathFollowerWalksThePathAndSendsComplete()
        {
            Scene(new Vector3(0f, 0f, 1f), new Vector3(1f, 0f, 1f), new Vector3(1f, 0f, 0f));
            PathFollower follower = Follower(false);
            // A stale index of 2 is set so that entering the state can be seen to restart the path
            // at 0.
            follower.currentPathIndex.Value = 2;
            fsm.EnterState(follower);
            Assert.Equal(0, follower.currentPathIndex.Value);

            // After four frames at 5 units per second the walker has gone 0.4 toward the first
            // waypoint at z 1, so full speed applies from the first frame.
            Host.Step(4);
            Assert.Equal(5f, follower.currentSpeed.Value, 3);
            Assert.True(new Vector3(0f, 0f, 0.4f) == walker.transform.position);

            // Completion sends complete and then Finished, with the index left on the last
            // waypoint and the walker within 0.2 of it.
            int frames = StepUntil("complete");
            Assert.True(frames < 500);
            Assert.Equal(2, follower.currentPathIndex.Value);
            Assert.True(Vector3.Distance(new Vector3(1f, 0f, 0f), walker.transform.position) < 0.2f);
            Assert.Equal(new[] { "complete", Fsm.FinishedEvent }, fsm.SentEvents);
        }

        [Fact]
        public void LoopingFollowerWrapsToTheFirstWaypoint()
        {
            Scene(new Vector3(0f, 0f, 1f), new Vector3(1f, 0f, 1f));
            PathFollower follower = Follower(true);
            fsm.EnterState(follower);
            // Runs until the index has been 1 and then returned to 0, which only wrapping
            // produces, or until 200 frames pass.
            bool wentToLast = false;
            for (int i = 0; i < 200 && !(wentToLast && follower.currentPathIndex.Value == 0); i++)
            {
                Host.Step();
                wentToLast |= follower.currentPathIndex.Value == 1;
            }

            Assert.True(wentToLast);
            Assert.Equal(0, follower.currentPathIndex.Value);
            // Ten frames after wrapping the walker is heading back toward x 0, and a looping
            // follower sends no event and never finishes.
            Host.Step(10);
            Assert.True(walker.transform.position.x < 1f);
            Assert.Empty(fsm.SentEvents);
            Assert.False(follower.Finished);
        }

        [Fact]
        public void PathFollowerStepReachesOneWaypointPerEntryAndFinishesPastTheEnd()
        {
            Scene(new Vector3(0f, 0f, 1f), new Vector3(1f, 0f, 1f));
            FsmInt index = new FsmInt();
            PathFollowerStep step = new PathFollowerStep
            {
                pathBridge = bridge, movementControllerContainer = walker, speed = 5f,
                nextWaypointEvent = new FsmEvent("next"), finishEvent = new FsmEvent("done"),
                currentSpeed = new FsmFloat(), currentPathIndex = index, distanceToNextWaypoint = new FsmFloat()
            };

            // Each entry of the step action advances one waypoint. Once next is sent the index
            // equals the entry count, and five frames later the walker is within 0.2 of waypoint
            // entry - 1. Sent events are cleared first so StepUntil does not find the previous
            // next.
            for (int entry = 1; entry <= 2; entry++)
            {
                fsm.SentEvents.Clear();
                fsm.EnterState(step);
                Assert.True(StepUntil("next") < 500);
                Assert.Equal(entry, index.Value);
                Host.Step(5);
                Assert.True(Vector3.Distance(step.Path.GetPosition(entry - 1), walker.transform.position) < 0.2f);
            }

            // A third entry, with the index already past both waypoints, sends only done and
            // Finished, keeping the index at 2 and the walker where it was.
            fsm.SentEvents.Clear();
            Vector3 end = walker.transform.position;
            fsm.EnterState(step);
            Host.Step(5);
            Assert.Equal(new[] { "done", Fsm.FinishedEvent }, fsm.SentEvents);
            Assert.Equal(2, index.Value);
            Assert.Equal(end, walker.transform.position);
        }

        [Fact]
        public void SimpleMoveMovesAndTurnsToItsTarget()
        {
            Scene();
            // The target has y 5, but the walker stays at y 0 and moves along x at 2 units per
            // second: 0.04 a frame, 0.4 after ten frames. Reaching x 3 takes 75 frames, 65 of them
            // after those ten, inside the 40 to 100 checked, and the walker ends facing 90
            // degrees.
            SimpleMove move = new SimpleMove
            {
                characterControllerContainer = walker, speed = 2f, angularSpeed = 90f, finishEvent = new FsmEvent("arrived"),
                targetPosition = new Vector3(3f, 5f, 0f), targetRotation = Quaternion.Euler(0f, 90f, 0f), useDistanceXZ = true
            };
            fsm.EnterState(move);
            Host.Step(10);
            Assert.Equal(0.4f, walker.transform.position.x, 3);
            Assert.Equal(2f, walker.IntendedVelocity.magnitude, 3);

            int frames = StepUntil("arrived");
            Assert.InRange(frames, 40, 100);
            Assert.Equal(3f, walker.transform.position.x, 3);
            Assert.Equal(0f, walker.transform.position.y);
            Assert.Equal(90f, walker.transform.eulerAngles.y, 1);
            Assert.True(move.Finished);
        }

        [Fact]
        public void SimpleMoveTreatsAnUnsetTargetAsReached()
        {
            Scene();
            SimpleMove turn = new SimpleMove
            {
                characterControllerContainer = walker, speed = 2f, angularSpeed = 90f, finishEvent = new FsmEvent("arrived"),
                targetPosition = new FsmVector3 { IsNone = true }, targetRotation = Quaternion.Euler(0f, 45f, 0f)
            };
            // With no target position the move only turns: 45 degrees at 90 per second is 0.5 s,
            // or 25 frames, inside 20 to 40, and the walker stays at the origin.
            fsm.EnterState(turn);
            Assert.InRange(StepUntil("arrived"), 20, 40);
            Assert.Equal(Vector3.zero, walker.transform.position);

            fsm.SentEvents.Clear();
            // With neither target set there is nothing to do, so one frame sends arrived and
            // Finished.
            SimpleMove nothing = new SimpleMove
            {
                characterControllerContainer = walker, finishEvent = new FsmEvent("arrived"),
                targetPosition = new FsmVector3 { IsNone = true }, targetRotation = new FsmQuaternion { IsNone = true }
            };
            fsm.EnterState(nothing);
            Host.Step();
            Assert.Equal(new[] { "arrived", Fsm.FinishedEvent }, fsm.SentEvents);
        }

        [Fact]
        public void WaypointTagCheckStoresAndSendsOnceOrEveryFrame()
        {
            Scene(new Vector3(0f, 0f, 1f), new Vector3(1f, 0f, 1f));
            // The index starts at 1, the Stop-tagged waypoint, so one check stores true and sends
            // tagged and Finished.
            FsmInt index = 1;
            FsmBool result = new FsmBool();
            WaypointTagCheck check = new WaypointTagCheck
            {
                tag = "Stop", index = index, pathBridge = bridge, storeResult = result,
                hasTagEvent = new FsmEvent("tagged"), notHasTagEvent = new FsmEvent("untagged")
            };
            fsm.EnterState(check);
            Host.Step();
            Assert.True(result.Value);
            Assert.Equal(new[] { "tagged", Fsm.FinishedEvent }, fsm.SentEvents);

            fsm.SentEvents.Clear();
            // With everyFrame the action keeps running, and three events from two frames mean one
            // check ran on entry while the index was still 1. Index 0 then gives untagged, and
            // index 2, beyond the two waypoints, gives untagged too.
            check.everyFrame = true;
            fsm.EnterState(check);
            index.Value = 0;
            Host.Step();
            Assert.False(result.Value);
            index.Value = 2;
            Host.Step();
            Assert.Equal(new[] { "tagged", "untagged", "untagged" }, fsm.SentEvents);
            Assert.False(check.Finished);
        }
    }
}
