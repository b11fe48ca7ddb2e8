/*
 * Reports whether an engine is running and whether it has stalled.
 */
namespace VehicleDynamics
{
    public interface IEngine
    {
        bool IsWorking();

        bool IsStalled();
    }
}
