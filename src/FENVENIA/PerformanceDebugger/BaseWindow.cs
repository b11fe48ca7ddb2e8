using UnityEngine;

namespace FENVENIA.PerformanceDebugger
{
    /// <summary>
    /// A debug window the engine draws each GUI pass. DoStart runs before the first draw, and again
    /// when the window marks its opening dirty.
    /// </summary>
    public abstract class BaseWindow : MonoBehaviour
    {
        private static int windowCount;
        private readonly int windowId = ++windowCount;
        private Rect windowRect;
        private bool started;

        protected bool OpenIsDirty { get; set; }

        protected abstract Vector2 WindowSize();

        protected virtual void DoStart()
        {
        }

        protected abstract void PrintWindow();

        private void OnGUI()
        {
            if (!started || OpenIsDirty)
            {
                started = true;
                OpenIsDirty = false;
                Vector2 size = WindowSize();
                windowRect = new Rect(windowRect.x, windowRect.y, size.x, size.y);
                DoStart();
            }

            windowRect = GUILayout.Window(windowId, windowRect, DrawWindow, GetType().Name);
        }

        private void DrawWindow(int id)
        {
            PrintWindow();
        }
    }
}
