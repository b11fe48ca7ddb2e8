/*
 * Objects that can be returned to a reset state via ResetObject.
 */
namespace TellaDor {

    public interface IReseteableObject {
        void ResetObject();
    }
}
