/*
 * Base for single-float settings, keeping a current and an initial value; Load and Reset do
 * nothing here.
 */
using SMB_Adv.DynamicsFileSettings.Views;
using UnityEngine;

namespace SMB_Adv.DynamicsFileSettings
{
    public class FloatItem : BaseItem
    {
        [SerializeField] public float initilValue;
        [SerializeField] public float value;


        public virtual void Load(float value) { }
        public virtual void Reset() { }
    }
}
