/*
 * Float setting with editable lower and upper bounds. RefreshView sends the bounds and the value
 * as strings, which ClampedItemView parses back, so the view must be a ClampedItemView or the cast
 * throws.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class ClampedFloatItem : FloatItem
    {
        [SerializeField] public float minValue;
        [SerializeField] public float maxValue;

        public override void RefreshView()
        {
            ((ClampedItemView)itemView)
                .Refresh(caption,help, minValue.ToString(), maxValue.ToString(), value.ToString());
        }
    }
}
