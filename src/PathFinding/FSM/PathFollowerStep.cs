/*
 * Moves a MovementController toward a single waypoint per state entry, leaving the stepping
 * through the path to the surrounding FSM. The index lives in the FSM variable currentPathIndex
 * and is never reset here, so it carries over between entries. On arrival the index is incremented
 * and nextWaypointEvent is sent. An entry that finds the index past the end sends finishEvent
 * instead.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace PathFinding.FSM {
    [ActionCategory("Path Finding")]
    public class PathFollowerStep : FsmStateAction {

        [UIHint(UIHint.FsmObject), RequiredField, ObjectType(typeof(PathBridge))]
        public FsmObject pathBridge;

        [ObjectType(typeof(MovementController))]
        public FsmObject movementControllerContainer;

        public FsmEvent nextWaypointEvent;
        public FsmEvent finishEvent;

        private MovementController controller;

        private Transform transform;

        [ActionSection("Setup")]

        public MovementController.MoveType moveType;

        public float speed = 1.6f;
        public float angularSpeed = 60f;
        public float stopDistance = 0.2f;
        public bool useGravity = true;

        [ActionSection("Store Current State")]

        public FsmFloat currentSpeed;

        /// <summary>
        /// Required because it holds the position along the path between entries of this state.
        /// </summary>
        [RequiredField]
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
            Path = (pathBridge.Value as PathBridge).Path;
            pathLength = Path.Length;

            // For a three-waypoint path, arriving at index 2 sets it to 3, and the next entry
            // lands here and finishes before any controller setup.
            if (CurrentPathIndex >= pathLength) {
                Fsm.Event(finishEvent);
                Finish();
                return;
            }

            controller = movementControllerContainer.Value as MovementController;
            controller.angularSpeed = angularSpeed;
            controller.speed = speed;
            controller.useGravity = useGravity;
            transform = controller.transform;
        }

        public override void OnUpdate() {
            targetPoint = Path.GetPosition(CurrentPathIndex);
            DistanceToNextWaypoint = DistanceXZ(transform.position, targetPoint);
            // Arrival is tested before moving, so the frame that reaches the waypoint issues no
            // move.
            if (DistanceToNextWaypoint < stopDistance) {
                CurrentPathIndex++;
                Fsm.Event(nextWaypointEvent);
                Finish();
                return;
            } 

            targetPoint = Path.GetPosition(CurrentPathIndex);
            controller.Move(moveType, targetPoint);
            controller.RotateTo(targetPoint);
            // Takes the magnitude of the whole IntendedVelocity, vertical part included, unlike
            // the flattened RealVelocity in PathFollower.
            currentSpeed.Value = controller.IntendedVelocity.magnitude;
        }

        private float DistanceXZ(Vector3 a, Vector3 b) {
            a.y = b.y = 0f;
            return Vector3.Distance(a, b);
        }

    }
}
