/*
 * Implements the empty parser interface and adds no members of its own.
 */
namespace VehicleFactory
{
    public class VehicleConfigurationParserService : IVehicleConfigurationParser
    {
    }
}
