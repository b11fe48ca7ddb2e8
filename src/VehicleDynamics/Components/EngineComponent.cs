/*
 * Reads the engine working and stalled flags from vehicle data; nonzero means true, and no vehicle
 * gives false.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
    public class EngineComponent : VehicleDataComponent, IEngine
    {
        public bool IsWorking() => GetData(Channel.Vehicle, VehicleData.EngineWorking) != 0;

        public bool IsStalled() => GetData(Channel.Vehicle, VehicleData.EngineStalled) != 0;
    }
}
