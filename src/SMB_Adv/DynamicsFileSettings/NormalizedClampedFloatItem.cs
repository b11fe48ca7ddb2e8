/*
 * Float setting fixed to the 0 to 1 range, shown by a NormalizedClampedItemView.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class NormalizedClampedFloatItem : FloatItem
    {
        private const float minValue = 0f;
        private const float maxValue = 1f;

        public override void RefreshView()
        {
            ((NormalizedClampedItemView)itemView)
                .Refresh(caption, help, minValue.ToString(), maxValue.ToString(), value.ToString());
        }
        /// <summary>
        /// Restores the initial value without touching the view; RefreshView must be called to show
        /// it.
        /// </summary>
        public override void Reset() => value = initilValue;
    }
}
