/*
 * Reports gearbox kind, current gear number and automatic mode.
 */
namespace VehicleDynamics
{
    public interface IGearbox
    {
        bool IsAutomatic();

        int Gear();

        AutomaticGearMode GetAutomaticMode();
    }
}
