using System.Globalization;
using UnityEngine;

namespace FENVENIA.PerformanceDebugger
{
    /// <summary>
    /// An IMGUI text field for a float: text that does not parse leaves the value unchanged.
    /// </summary>
    public static class GUIFloatFieldHelper
    {
        public static float FloatField(float value, float width)
        {
            string text = GUILayout.TextField(value.ToString(CultureInfo.InvariantCulture), GUILayout.Width(width));
            float parsed;
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) ? parsed : value;
        }
    }
}
