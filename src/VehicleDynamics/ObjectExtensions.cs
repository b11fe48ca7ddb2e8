/*
 * Adds an IsNull extension to any object, passing the check to ObjectUtil.
 */
namespace VehicleDynamics
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return ObjectUtil.IsNull(value);
        }
    }
}
