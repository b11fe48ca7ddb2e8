// Stand-in for UnityEngine's Input and KeyCode (the engine is not available here); the values come from Host.
namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32,
        S = 115,
        LeftShift = 304,
        Joystick1Button2 = 352
    }

    public static class Input
    {
        public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.pressed.Contains(key); }
        public static Vector3 mousePosition { get { return Host.mousePosition; } }
    }
}
