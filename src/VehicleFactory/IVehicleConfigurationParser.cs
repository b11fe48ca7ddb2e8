/*
 * Empty marker interface: it declares no members.
 */
namespace VehicleFactory
{
    public interface IVehicleConfigurationParser
    {
    }
}
