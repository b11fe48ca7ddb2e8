/*
 * Edits a NormalizedClampedFloatItem with one input field and a slider. Refresh sets the slider
 * range from the strings it gets, which are 0 and 1 from the item. The listeners added in Start
 * carry slider moves into the field and typed numbers into the item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class NormalizedClampedItemView : ItemView
    {

        [SerializeField] private InputField ifCurrentValue;
        [SerializeField] private Slider sliderCurrentValue;

        private NormalizedClampedFloatItem normalizedClampedFloatItem;

        private void Start()
        {
            ifCurrentValue.onValueChanged.AddListener((string a) => { CurrentValueChanged(); });
            sliderCurrentValue.onValueChanged.AddListener((float a) => { SliderCurrentValueChanged(); });
        }

        public override void SetItem(BaseItem baseItem) => normalizedClampedFloatItem = (NormalizedClampedFloatItem)baseItem;


        public void Refresh(String caption, String help, String minValue, String maxValue, String currentVale)
        {
            textCaption.text = caption;
            textHelp.text = help;
            ifCurrentValue.text = currentVale;
            sliderCurrentValue.minValue = float.Parse(minValue);
            sliderCurrentValue.maxValue = float.Parse(maxValue);
            // Once Start has run, a changed slider value fires its listener, which writes the
            // field and then the item. A value outside the range is pulled back this way: 1.5 with
            // the slider at 0.2 ends as 1 in both the field and the item.
            sliderCurrentValue.value = float.Parse(currentVale);
        }

        public void LinkToItem(NormalizedClampedFloatItem cfitem) => normalizedClampedFloatItem = cfitem;  
        /// <summary>
        /// Only restores the item's value; nothing here updates the controls.
        /// </summary>
        public void Reset() => normalizedClampedFloatItem.Reset();

        /// <summary>
        /// Parses on every keystroke; non-numeric input leaves the value untouched.
        /// </summary>
        private void CurrentValueChanged() { if (float.TryParse(ifCurrentValue.text, out float value)) normalizedClampedFloatItem.value = value; }
        private void SliderCurrentValueChanged() => ifCurrentValue.text = sliderCurrentValue.value.ToString();
    }
}
