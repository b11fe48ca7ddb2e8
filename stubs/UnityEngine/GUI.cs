// Stand-in for UnityEngine's immediate-mode GUI (the engine is not available here): controls answer what Host set for this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly float value;
        internal GUILayoutOption(float value) { this.value = value; }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        private static string lastLabel = "";
        private static readonly Dictionary<string, int> seen = new Dictionary<string, int>();

        internal static void BeginFrame()
        {
            lastLabel = "";
            seen.Clear();
            Host.drawnGUI.Clear();
        }

        // The host's answer for the n-th control of this frame keyed by this text ("text#n", or "text" for all of them).
        internal static object Answer(string key)
        {
            key = (key ?? "").Trim();
            seen.TryGetValue(key, out int n);
            seen[key] = ++n;
            return Host.guiAnswers.TryGetValue(key + "#" + n, out object v) || Host.guiAnswers.TryGetValue(key, out v) ? v : null;
        }

        internal static void Label(string text)
        {
            lastLabel = text;
            Host.drawnGUI.Add(text);
        }

        internal static bool Button(string text)
        {
            Host.drawnGUI.Add(text);
            return Answer(text) is bool b && b;
        }

        internal static string TextField(string text)
        {
            Host.drawnGUI.Add(text);
            return Answer(lastLabel) is object v ? v.ToString() : text;
        }

        internal static bool Toggle(bool value, string text)
        {
            Host.drawnGUI.Add(text);
            return Answer(text) is bool b ? b : value;
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// These options are never applied here, while Unity's GUILayout sizes controls by them.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(height); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(value, text); }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// The position comes back as given; Unity's returns it as scrolled by the user.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }

        /// <summary>
        /// The rectangle comes back as given; Unity's GUILayout.Window returns it fitted to its
        /// contents and moved by dragging.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            Host.drawnGUI.Add(text);
            func(id);
            return screenRect;
        }
    }
}
