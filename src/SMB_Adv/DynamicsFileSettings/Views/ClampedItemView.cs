/*
 * Edits a ClampedFloatItem through three input fields and a slider. Refresh fills the controls
 * from the item, and the listeners added in Start write typed text back into the item. Slider
 * moves go through the current-value field, so that field is the one path into item.value. Text
 * that does not parse is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class ClampedItemView : ItemView
    {
        [SerializeField] protected InputField ifMinValue;
        [SerializeField] protected InputField ifMaxValue;
        [SerializeField] protected InputField ifCurrentValue;
        [SerializeField] protected Slider sliderCurrentValue;

        private ClampedFloatItem clampedFloatItem;

        private void Start()
        {
            ifMinValue.onValueChanged.AddListener((string a) => { MinValueChanged(); });
            ifMaxValue.onValueChanged.AddListener((string a) => { MaxValueChanged(); });
            ifCurrentValue.onValueChanged.AddListener((string a) => { CurrentValueChanged(); });
            sliderCurrentValue.onValueChanged.AddListener((float a) => { SliderCurrentValueChanged(); });
        }
        public override void SetItem(BaseItem baseItem) => clampedFloatItem = (ClampedFloatItem)baseItem;
        
        /// <summary>
        /// Setting InputField.text and a changed Slider.value fires their listeners once Start has
        /// run, so a refresh also writes back into the item. The bounds are set before the value so
        /// the slider clamps it. For example, with the slider at 3, min 0, max 10 and value 15, the
        /// slider goes to 10, the field to "10" and the item value to 10. float.Parse throws a
        /// FormatException for text that is not a number.
        /// </summary>
        public void Refresh(String caption, String help, String minValue, String maxValue, String currentVale)
        {
            textCaption.text = caption;
            textHelp.text = help;
            ifMinValue.text = minValue;
            ifMaxValue.text = maxValue;
            ifCurrentValue.text = currentVale;
            sliderCurrentValue.minValue = float.Parse(minValue);
            sliderCurrentValue.maxValue = float.Parse(maxValue);
            sliderCurrentValue.value = float.Parse(currentVale);
        }

        protected virtual void MinValueChanged()
        {
            // Empty or partial input, as while the user is still typing, leaves the values untouched.
            if (!float.TryParse(ifMinValue.text, out float minValue)) return;
            clampedFloatItem.minValue = minValue;
            sliderCurrentValue.minValue = minValue;
        }

        protected virtual void MaxValueChanged()
        {
            if (!float.TryParse(ifMaxValue.text, out float max)) return;
            clampedFloatItem.maxValue = max;
            sliderCurrentValue.maxValue = max;
        }

        /// <summary>
        /// Only the item changes here; the slider keeps its position until the next Refresh.
        /// </summary>
        protected virtual void CurrentValueChanged()
        {
            if (float.TryParse(ifCurrentValue.text, out float value)) clampedFloatItem.value = value;
        }

        /// <summary>
        /// Sending the slider value through the text field reuses CurrentValueChanged to reach the
        /// item.
        /// </summary>
        protected virtual void SliderCurrentValueChanged()
        {
            ifCurrentValue.text = sliderCurrentValue.value.ToString();
        }
    }
}
