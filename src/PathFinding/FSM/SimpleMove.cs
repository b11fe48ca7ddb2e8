/*
 * Moves and/or rotates a MovementController toward a fixed position and rotation, and either
 * target may be left as None to skip it. OnEnter configures the controller, while OnUpdate checks
 * both goals and otherwise keeps calling Rotate and Move.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.AI;

namespace PathFinding.FSM {
    [ActionCategory("Path Finding")]
    public class SimpleMove : FsmStateAction {

        [ObjectType(typeof(MovementController))]
        public FsmObject characterControllerContainer;

        public FsmVector3 targetPosition;
        public FsmQuaternion targetRotation;

        public MovementController.MoveType moveType;

        public float speed;
        public float angularSpeed;
        public bool useGravity = true;
        public bool useDistanceXZ;

        public FsmEvent finishEvent;

        private MovementController controller;

        public override void OnEnter() {
            controller = characterControllerContainer.Value as MovementController;
            controller.angularSpeed = angularSpeed;
            controller.speed = speed;
            controller.useGravity = useGravity;
        }

        public override void OnUpdate() {
            // A None target counts as already done; position is checked with a fixed 0.01
            // tolerance and the useDistanceXZ flag.
            bool positionCompleted = targetPosition.IsNone || controller.IsTranslationCompleted(0.01f, useDistanceXZ);
            bool rotationCompleted = targetRotation.IsNone || controller.IsRotationCompleted();

            // Both goals must hold; finishEvent is sent only when one is assigned.
            if (positionCompleted && rotationCompleted) {
                Finish();
                if (finishEvent != null) {
                    Fsm.Event(finishEvent);
                    return;
                }
            }

            Rotate();
            Move();
        }

        private void Rotate() {
            if (targetRotation.IsNone) {
                return;
            }

            controller.Rotate(targetRotation.Value);
        }

        /// <summary>
        /// Like Rotate, does nothing for a None target, so a rotate-only setup leaves the position
        /// untouched.
        /// </summary>
        private void Move() {
            if (targetPosition.IsNone) {
                return;
            }

            controller.Move(moveType, targetPosition.Value);
        }

    }
}
