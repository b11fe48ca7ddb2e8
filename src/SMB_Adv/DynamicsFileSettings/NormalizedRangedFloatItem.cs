/*
 * Bottom and top pair shown by a NormalizedRangedItemView, which receives both as strings.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class NormalizedRangedFloatItem : BaseItem
    {
        /// <summary>
        /// Range(0, 1) only limits the Inspector control; values set from code or from the view are
        /// stored as given.
        /// </summary>
        [Range(0, 1)] [SerializeField] public float bottomValue;
        [Range(0, 1)] [SerializeField] public float topValue;
        

        public virtual void Load(float bottomValue, float topValue) { }
        public override void RefreshView()
        {
            ((NormalizedRangedItemView)itemView)
                .Refresh(caption, help, bottomValue.ToString(), topValue.ToString());
        }
    }
}
