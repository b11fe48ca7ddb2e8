/*
 * View for a ToggleItem. Refresh sets caption, help and the toggle state, and OnValueChanged
 * passes the toggle's state to the item's ValueChanged, which does nothing unless a subclass
 * overrides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SMB_Adv.DynamicsFileSettings.Views
{
    public class ToggleItemView : ItemView
    {
        [SerializeField] protected Toggle toggle;
        ToggleItem toggleItem;
        void Start()
        {
         
        }

        public override void SetItem(BaseItem baseItem) =>  toggleItem = (ToggleItem)baseItem;
        

        public void Refresh(string caption, string help, bool toggleValue)
        {
            textCaption.text = caption;
            textHelp.text = help;
            toggle.isOn = toggleValue;
        }

        public void ChangeValue()
        {
            
        }

        public virtual void OnValueChanged()
        {
            toggleItem.ValueChanged(toggle.isOn);
        }
    }
}
