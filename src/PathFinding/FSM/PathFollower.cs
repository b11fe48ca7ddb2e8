/*
 * Drives a MovementController along a WaypointPath within one PlayMaker state, steering at one
 * waypoint at a time. OnEnter pushes the setup values onto the controller, reads the path from the
 * PathBridge and restarts at index zero. OnUpdate then advances, moves and rotates each frame.
 * Index, distance and speed are written to FSM variables for other actions to read.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace PathFinding.FSM {
    [ActionCategory("Path Finding")]
    public class PathFollower : FsmStateAction {

        [UIHint(UIHint.FsmObject), RequiredField, ObjectType(typeof(PathBridge))]
        public FsmObject pathBridge;

        [ObjectType(typeof(MovementController))]
        public FsmObject movementControllerContainer;

        public FsmEvent completeEvent;

        private MovementController controller;

        private Transform transform;

        [ActionSection("Setup")]

        public MovementController.MoveType moveType;

        public float speed = 1.6f;
        public float angularSpeed = 60f;
        public float stopDistance = 0.2f;
        public bool isLooping = false;
        public bool useGravity = true;

        [ActionSection("Store Current State")]

        public FsmFloat currentSpeed;
        public FsmInt currentPathIndex;
        public FsmFloat distanceToNextWaypoint;

        public WaypointPath Path { get; private set; }

        private int CurrentPathIndex { 
            get { return currentPathIndex.Value; } 
            set { currentPathIndex.Value = value; } 
        }

        private float DistanceToNextWaypoint { 
            get { return distanceToNextWaypoint.Value; } 
            set { distanceToNextWaypoint.Value = value; } 
        }

        private int pathLength;
        private Vector3 targetPoint;

        public override void OnEnter() {
            controller = movementControllerContainer.Value as MovementController;
            controller.angularSpeed = angularSpeed;
            controller.speed = speed;
            controller.useGravity = useGravity;
            transform = controller.transform;
            Path = (pathBridge.Value as PathBridge).Path;
            CurrentPathIndex = 0;
            // Cached once, so the path length seen here stays fixed for the rest of the state.
            pathLength = Path.Length;
        }

        public override void OnUpdate() {
            // Guards the empty path: with length zero the index starts at 0 and nothing moves.
            if (CurrentPathIndex >= pathLength) {
                return;
            }

            targetPoint = Path.GetPosition(CurrentPathIndex);
            DistanceToNextWaypoint = DistanceXZ(transform.position, targetPoint);
            if (DistanceToNextWaypoint < stopDistance) {
                // With three waypoints, reaching index 2 either wraps to 0 when looping or sends
                // completeEvent and finishes.
                if (CurrentPathIndex < pathLength - 1) {
                    CurrentPathIndex++;
                } else {
                    if (isLooping) {
                        CurrentPathIndex = 0;
                    } else {
                        Fsm.Event(completeEvent);
                        Finish();
                        return;
                    }
                }
            }

            // Re-read after a possible advance so the controller heads for the new waypoint in the
            // same frame.
            targetPoint = Path.GetPosition(CurrentPathIndex);
            controller.Move(moveType, targetPoint);
            controller.RotateTo(targetPoint);
            Vector3 v = controller.RealVelocity;
            // Vertical motion such as gravity is dropped, so currentSpeed is ground speed only.
            v.y = 0f;
            currentSpeed.Value = v.magnitude;
        }

        /// <summary>
        /// Compares only the horizontal plane; the vectors are copies, so zeroing y leaves the
        /// caller's values intact.
        /// </summary>
        private float DistanceXZ(Vector3 a, Vector3 b) {
            a.y = b.y = 0f;
            return Vector3.Distance(a, b);
        }

    }
}
