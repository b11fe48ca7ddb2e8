/*
 * Declares ICanStoreParameters, an interface with no members to implement.
 */
namespace TellaDor.HUD
{
    public interface ICanStoreParameters
    {
    }
}
