/*
 * A normalized, clamped float setting: Init starts it from its initial value, Load stores a value
 * and redraws, and Feed only refreshes the view.
 */
namespace SMB_Adv.DynamicsFileSettings
{
    public class DSDZBodyRoll : NormalizedClampedFloatItem
    {
        public override void Init()
        {
            value = initilValue;
        }

        public override void Load(float value)
        {
            this.value = value;            
            Feed();
        }

        public override void Feed()
        {
            RefreshView();
        }
    }
}
