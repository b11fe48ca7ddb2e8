/*
 * Float setting edited as an AnimationCurve in a runtime curve editor that the settings controller
 * owns. ShowCurve opens the editor on this item's curve and hides the settings panel, and
 * WindowClosedHandler brings the panel back when that window closes. SetController must have run
 * first, since both paths go through dynamicSettingsController.
 */
using RuntimeCurveEditor;
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class CurveFloatItem : BaseItem
    {
        [SerializeField] public AnimationCurve curve;

        public override void Init() { }
        public override void RefreshView()
        {
            ((CurveItemView)itemView).Refresh(caption, help);
        }
        public void ShowCurve()
        {
            // The key count is read before the curve goes to the editor, and only a curve that
            // already had keys gets the 0 to 1 axis ranges below.
            int keyCount = curve.length;
            dynamicSettingsController.RtAnimationCurve.GetLastFile();
            dynamicSettingsController.RtAnimationCurve.NewWindow(dynamicSettingsController.windowStartingPosition);
            dynamicSettingsController.RtAnimationCurve.curveLines.curveWindow.OnWindowClosed += WindowClosedHandler;
            dynamicSettingsController.RtAnimationCurve.ShowCurveEditor();
            // Passed by ref, so the editor can replace this item's curve field.
            dynamicSettingsController.RtAnimationCurve.Add(ref curve);
            dynamicSettingsController.HideDynamicSettingsPanel();
            dynamicSettingsController.RtAnimationCurve.curveLines.curveWindow.Title.text = caption;

            GetMinMaxYValue(curve);

            if (keyCount > 0)
            {
                dynamicSettingsController.RtAnimationCurve.SetGradXRange(0.0f, 1.0f);
                dynamicSettingsController.RtAnimationCurve.SetGradYRange(0.0f,1.0f);
            }
        }


        /// <summary>
        /// Unsubscribes itself, so each ShowCurve adds a single handler and reopening the editor
        /// does not stack them.
        /// </summary>
        public void WindowClosedHandler()
        {
            dynamicSettingsController.ShowDynamicSettingsPanel();
            dynamicSettingsController.RtAnimationCurve.curveLines.curveWindow.OnWindowClosed -= WindowClosedHandler;
        }



        /// <summary>
        /// Starts from (0,0), so x never goes above 0 and y never below 0. Keys 2, -1 and 3 give
        /// (-1, 3).
        /// </summary>
        private Vector2 GetMinMaxYValue(AnimationCurve animationCurve)
        {
            Vector2 minMaxValues = Vector2.zero;
            foreach (Keyframe kframe in animationCurve.keys)
            {
                if (kframe.value > minMaxValues.y)
                    minMaxValues.y = kframe.value;
                else if (kframe.value < minMaxValues.x)
                    minMaxValues.x = kframe.value;
            }
            return minMaxValues;
        }
    }
}
