/*
 * View for a CurveFloatItem: it shows caption and help, and ShowCurve hands off to the item, which
 * opens the curve editor.
 */
using RuntimeCurveEditor;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class CurveItemView : ItemView
    {
        private CurveFloatItem _curveFloatItem;
        public void ShowCurve()
        {
            _curveFloatItem.ShowCurve();
        }

        public override void SetItem(BaseItem baseItem) => _curveFloatItem = (CurveFloatItem)baseItem;

        public void Refresh(String caption, String help)
        {
            textCaption.text = caption;
            textHelp.text = help;
        }
    }
}
