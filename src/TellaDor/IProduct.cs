/*
 * Supplies an integer product key through GetProductKey.
 */
namespace TellaDor {
    public interface IProduct {

        int GetProductKey();
    }
}
