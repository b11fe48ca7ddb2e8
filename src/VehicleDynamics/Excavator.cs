/*
 * Excavator type nesting a ShovelType enum that declares no values.
 */
namespace VehicleDynamics
{
    public class Excavator
    {
        public enum ShovelType
        {
        }
    }
}
