// Stand-in for the Runtime Transform Gizmos package (not available here): gizmos keep their target and enabled state.
using UnityEngine;

namespace RTG
{
    /// <summary>
    /// Gizmos here only record their kind, enabled flag and target object; unlike the package,
    /// nothing is drawn and no drag moves, rotates or scales the target.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Get
        {
            get
            {
                T instance = FindObjectOfType<T>();
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }

    public class Gizmo
    {
        public bool IsEnabled { get; private set; } = true;
        public void SetEnabled(bool enabled) { IsEnabled = enabled; }
    }

    public class ObjectTransformGizmo
    {
        public enum Kind
        {
            Move,
            Rotation,
            Scale
        }

        public Kind GizmoKind { get; }
        public Gizmo Gizmo { get; } = new Gizmo();
        public GameObject TargetObject { get; private set; }

        public ObjectTransformGizmo(Kind kind) { GizmoKind = kind; }

        public void SetTargetObject(GameObject targetObject) { TargetObject = targetObject; }
    }

    public class RTGizmosEngine : MonoSingleton<RTGizmosEngine>
    {
        public ObjectTransformGizmo CreateObjectMoveGizmo() { return new ObjectTransformGizmo(ObjectTransformGizmo.Kind.Move); }
        public ObjectTransformGizmo CreateObjectRotationGizmo() { return new ObjectTransformGizmo(ObjectTransformGizmo.Kind.Rotation); }
        public ObjectTransformGizmo CreateObjectScaleGizmo() { return new ObjectTransformGizmo(ObjectTransformGizmo.Kind.Scale); }
    }

    public class RTFocusCamera : MonoBehaviour
    {
        public Camera TargetCamera { get; private set; }
        public void SetTargetCamera(Camera camera) { TargetCamera = camera; }
    }
}
