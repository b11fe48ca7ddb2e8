/*
 * Boolean setting shown by a ToggleItemView. Load and ValueChanged do nothing here, so subclasses
 * decide what a change does.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class ToggleItem : BaseItem
    {
        [SerializeField] public bool value;

        public virtual void Load(bool value) { }

        public virtual void ValueChanged(bool value) { }

        public override void RefreshView()
        {
            ((ToggleItemView)itemView).Refresh(caption,help, value);
        }


        
    }
}
