/*
 * Binds a RangedFloatItem to two input fields. Refresh fills the caption, help and both fields.
 * Each later edit is parsed and written into the item, and text that does not parse leaves the
 * item's value unchanged.
 */
using System;
using SMB_Adv.DynamicsFileSettings;
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;
using UnityEngine.UI;

namespace DynamicSettings
{
    /// <summary>
    /// Edits the bottom and top values of a RangedFloatItem through two input fields.
    /// </summary>
    public class RangedItemView : ItemView
    {
        [SerializeField] private InputField ifBottomValue;
        [SerializeField] private InputField ifTopValue;

        private RangedFloatItem rangedFloatItem;

        private void Start()
        {
            // The listeners ignore the passed text and read the field again. They are added only
            // in Start, so edits made before Start do not reach the item.
            ifBottomValue.onValueChanged.AddListener((string a) => { BottomValueChanged(); });
            ifTopValue.onValueChanged.AddListener((string a) => { TopValueChanged(); });
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for any item that is not a RangedFloatItem.
        /// </summary>
        public override void SetItem(BaseItem baseItem) => rangedFloatItem = (RangedFloatItem)baseItem;

        public void Refresh(String caption, String help, String bottomValue, String topValue)
        {
            textCaption.text = caption;
            textHelp.text = help;
            // Setting a field's text raises onValueChanged once Start has run, so refreshed values
            // that parse are written back into the item.
            ifBottomValue.text = bottomValue;
            ifTopValue.text = topValue;
        }

        private void BottomValueChanged()
        {
            // Parsing uses the current culture, so the decimal separator accepted depends on the
            // machine's settings.
            if (float.TryParse(ifBottomValue.text, out float bottomValue)) rangedFloatItem.bottomValue = bottomValue;
        }

        private void TopValueChanged()
        {
            if (float.TryParse(ifTopValue.text, out float topValue)) rangedFloatItem.topValue = topValue;
        }
    }
}
