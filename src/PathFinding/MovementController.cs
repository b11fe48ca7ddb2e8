using UnityEngine;

namespace PathFinding {
    /// <summary>
    /// Moves its transform toward a point at speed (Run doubles it) and turns at angularSpeed in
    /// degrees per second. With gravity the move stays on the ground plane (height is left alone).
    /// The completion tests refer to the target pursued this frame or the one before; an older
    /// target (say, of an earlier action) does not count.
    /// </summary>
    public class MovementController : MonoBehaviour {

        public enum MoveType {
            Walk,
            Run
        }

        public float speed = 1.6f;
        public float angularSpeed = 60f;
        public bool useGravity = true;
        public float runMultiplier = 2f;

        public Vector3 RealVelocity { get; private set; }
        public Vector3 IntendedVelocity { get; private set; }

        private Vector3 targetPosition;
        private Quaternion targetRotation;
        private int targetPositionFrame = -2;
        private int targetRotationFrame = -2;

        public void Move(MoveType type, Vector3 point) {
            targetPosition = point;
            targetPositionFrame = Time.frameCount;
            Vector3 from = transform.position;
            Vector3 delta = point - from;
            if (useGravity) {
                delta.y = 0f;
            }

            float currentSpeed = type == MoveType.Run ? speed * runMultiplier : speed;
            float distance = delta.magnitude;
            IntendedVelocity = distance > 0f ? delta / distance * currentSpeed : Vector3.zero;
            float step = Mathf.Min(currentSpeed * Time.deltaTime, distance);
            Vector3 to = distance > 0f ? from + delta / distance * step : from;
            transform.position = to;
            RealVelocity = Time.deltaTime > 0f ? (to - from) / Time.deltaTime : Vector3.zero;
        }

        public void RotateTo(Vector3 point) {
            Vector3 direction = point - transform.position;
            direction.y = 0f;
            if (direction.sqrMagnitude < 1e-8f) {
                return;
            }

            Rotate(Quaternion.LookRotation(direction));
        }

        public void Rotate(Quaternion rotation) {
            targetRotation = rotation;
            targetRotationFrame = Time.frameCount;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, angularSpeed * Time.deltaTime);
        }

        public bool IsTranslationCompleted(float threshold, bool distanceXZ) {
            if (Time.frameCount - targetPositionFrame > 1) {
                return false;
            }

            Vector3 delta = targetPosition - transform.position;
            if (distanceXZ) {
                delta.y = 0f;
            }

            return delta.magnitude <= threshold;
        }

        public bool IsRotationCompleted() {
            return Time.frameCount - targetRotationFrame <= 1 && Quaternion.Angle(transform.rotation, targetRotation) < 0.5f;
        }
    }
}
