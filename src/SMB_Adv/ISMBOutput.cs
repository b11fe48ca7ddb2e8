/*
 * Output sink taking float handlebar strength and handlebar position values.
 */
namespace SMB_Adv {

    public interface ISMBOutput {
        void SetHandlebarStrength(float value);
        void SetHandlebarPosition(float value);
    }
}
