/*
 * Declares IAnimDefinition, an interface with no members to implement.
 */
namespace TellaDor.HUD
{
    public interface IAnimDefinition
    {
    }
}
