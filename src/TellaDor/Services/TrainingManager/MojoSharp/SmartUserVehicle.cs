/*
 * A SmartObject subclass declaring no members beyond those it inherits.
 */
namespace MojoSharp.SmartObjects
{
    public class SmartUserVehicle : SmartObject
    {
    }
}
