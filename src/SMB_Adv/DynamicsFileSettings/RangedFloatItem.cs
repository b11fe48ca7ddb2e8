/*
 * Unbounded bottom and top pair, sent as strings to a RangedItemView from the global
 * DynamicSettings namespace. Load does nothing here.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class RangedFloatItem : BaseItem
    {
        [SerializeField] public float bottomValue;
        [SerializeField] public float topValue;

        public virtual void Load(float bottomValue, float topValue) { }
        public override void RefreshView()
        {
            ((global::DynamicSettings.RangedItemView)itemView)
                .Refresh(caption, help, bottomValue.ToString(), topValue.ToString());
        }
    }
}
