// Stand-in for the runtime curve editor's RTAnimationCurve component (not available here): it keeps the edited curves and its window's state.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RuntimeCurveEditor
{
    /// <summary>
    /// No window is drawn and no curve can be edited by the user, so visibility and the curve list
    /// change only through these calls, and Close is the sole way OnWindowClosed fires.
    /// </summary>
    public class CurveWindow
    {
        public Vector2 position;
        public bool visible;
        public Text Title { get; }
        public event Action OnWindowClosed;

        public CurveWindow(Vector2 position)
        {
            this.position = position;
            Title = new GameObject("CurveWindowTitle").AddComponent<Text>();
        }

        public void Close()
        {
            visible = false;
            OnWindowClosed?.Invoke();
        }
    }

    public class CurveLines
    {
        public CurveWindow curveWindow;
    }

    public class RTAnimationCurve : MonoBehaviour
    {
        public CurveLines curveLines = new CurveLines();
        public readonly List<AnimationCurve> curves = new List<AnimationCurve>();
        public string lastFile = "";
        public Vector2 gradXRange = new Vector2(0f, 1f);
        public Vector2 gradYRange = new Vector2(0f, 1f);

        public string GetLastFile() { return lastFile; }

        public void NewWindow(Vector2 position)
        {
            curves.Clear();
            curveLines.curveWindow = new CurveWindow(position);
        }

        public void ShowCurveEditor()
        {
            if (curveLines.curveWindow == null)
                curveLines.curveWindow = new CurveWindow(Vector2.zero);
            curveLines.curveWindow.visible = true;
        }

        public void Add(ref AnimationCurve curve)
        {
            if (curve == null)
                curve = new AnimationCurve();
            curves.Add(curve);
        }

        public void SetGradXRange(float min, float max) { gradXRange = new Vector2(min, max); }
        public void SetGradYRange(float min, float max) { gradYRange = new Vector2(min, max); }
    }
}
