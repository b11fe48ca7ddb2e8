/*
 * Enumerates the three kinds of propulsion a vehicle can have.
 */
namespace VehicleDynamics
{
    public enum PropulsionType
    {
        Combustion,
        Electric,
        Hybrid
    }
}
