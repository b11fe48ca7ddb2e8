/*
 * Edits a NormalizedRangedFloatItem with an input field and a slider for each end. Moving a slider
 * writes its value into the matching field, and the field listener parses it into the item; text
 * that does not parse is ignored. Bottom and top are handled separately and never compared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class NormalizedRangedItemView : ItemView
    {
        [SerializeField] private InputField ifBottomValue;
        [SerializeField] private InputField ifTopValue;

        [SerializeField] protected Slider sliderBottomValue;
        [SerializeField] protected Slider sliderTopValue;

        private NormalizedRangedFloatItem rangedFloatItem;

        private void Start()
        {
            ifBottomValue.onValueChanged.AddListener((string a) => { BottomValueChanged(); });
            ifTopValue.onValueChanged.AddListener((string a) => { TopValueChanged(); });
            sliderBottomValue.onValueChanged.AddListener((float a) => { SliderBottomValueChanged();});
            sliderTopValue.onValueChanged.AddListener((float a) => { SliderTopValueChanged(); });
        }

        public override void SetItem(BaseItem baseItem) => rangedFloatItem = (NormalizedRangedFloatItem)baseItem;

        /// <summary>
        /// No slider range is set here, so the range already on the sliders applies. The fields are
        /// written before the sliders, and a slider that clamps and changes its value then
        /// overwrites its field and the item with the clamped value.
        /// </summary>
        public void Refresh(String caption, String help, String bottomValue, String topValue)
        {
            textCaption.text = caption
                 ; textHelp.text = help;
            ifBottomValue.text = bottomValue;
            ifTopValue.text = topValue;
            sliderBottomValue.value = float.Parse(bottomValue);
            sliderTopValue.value = float.Parse(topValue);
        }

        public void LinkToItem(NormalizedRangedFloatItem cfitem) => rangedFloatItem = cfitem;

        /// <summary>
        /// A typed value reaches only the item; the slider stays where it was.
        /// </summary>
        private void BottomValueChanged()
        {
            if (!float.TryParse(ifBottomValue.text, out float bottomValue)) return;
            rangedFloatItem.bottomValue = bottomValue;
        }
        private void TopValueChanged()
        {
            if (!float.TryParse(ifTopValue.text, out float topValue)) return;
            rangedFloatItem.topValue = topValue;
        }
        protected virtual void SliderBottomValueChanged()
        {
            ifBottomValue.text = sliderBottomValue.value.ToString();
        }
        protected virtual void SliderTopValueChanged()
        {
            ifTopValue.text = sliderTopValue.value.ToString();
        }
    }
}
