/*
 * View for a DropdownItem. Refresh sets caption, help and the selected index, and OnValueChanged
 * passes the dropdown's current index to the item's ValueChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class DropdownItemView : ItemView
    {
        [SerializeField] public Dropdown dropdown;
        private DropdownItem dropdownItem;

        public override void SetItem(BaseItem baseItem) => dropdownItem = (DropdownItem)baseItem;

        public void Refresh(String caption, String help, int defaultOptionSelectedIndex)
        {
            textCaption.text = caption;
            textHelp.text = help;
            dropdown.value = defaultOptionSelectedIndex;
        }
        public virtual void OnValueChanged()
        {
            dropdownItem.ValueChanged(dropdown.value);
        }

    }
}
