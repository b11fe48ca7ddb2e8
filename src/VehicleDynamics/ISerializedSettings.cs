/*
 * Empty marker interface: it declares no members.
 */
namespace VehicleDynamics
{
    public interface ISerializedSettings
    {
    }
}
