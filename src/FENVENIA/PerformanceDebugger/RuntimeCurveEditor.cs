using System.Collections.Generic;
using UnityEngine;

namespace FENVENIA.PerformanceDebugger
{
    /// <summary>
    /// IMGUI editor of a curve's keys: time and value fields per key, a button to remove a key and
    /// one to add a key after the last.
    /// </summary>
    public class RuntimeCurveEditor
    {
        private AnimationCurve curve;

        public RuntimeCurveEditor(AnimationCurve curve)
        {
            this.curve = curve;
        }

        public void Init()
        {
            if (curve == null)
                curve = new AnimationCurve();
        }

        /// <summary>
        /// Draws the keys and returns the curve with this frame's edits.
        /// </summary>
        public AnimationCurve ModifyCurve()
        {
            List<Keyframe> keys = new List<Keyframe>(curve.keys);
            bool changed = false;

            for (int i = 0; i < keys.Count; i++)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label("Time", GUILayout.Width(40));
                float time = GUIFloatFieldHelper.FloatField(keys[i].time, 80);
                GUILayout.Label("Value", GUILayout.Width(40));
                float value = GUIFloatFieldHelper.FloatField(keys[i].value, 80);
                bool remove = GUILayout.Button("-", GUILayout.Width(25));
                GUILayout.EndHorizontal();

                if (remove)
                {
                    keys.RemoveAt(i--);
                    changed = true;
                }
                else if (time != keys[i].time || value != keys[i].value)
                {
                    Keyframe key = keys[i];
                    key.time = time;
                    key.value = value;
                    keys[i] = key;
                    changed = true;
                }
            }

            if (GUILayout.Button("Add key", GUILayout.Width(80)))
            {
                keys.Add(keys.Count > 0 ? new Keyframe(keys[keys.Count - 1].time + 0.1f, keys[keys.Count - 1].value) : new Keyframe(0f, 0f));
                changed = true;
            }

            if (changed)
            {
                keys.Sort((a, b) => a.time.CompareTo(b.time));
                curve.keys = keys.ToArray();
            }

            return curve;
        }
    }
}
