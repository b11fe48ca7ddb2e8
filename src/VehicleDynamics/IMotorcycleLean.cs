/*
 * Read-write floats for seat-sensor lean, inclinometer lean and steer input.
 */
namespace VehicleDynamics
{
    public interface IMotorcycleLean
    {
        float LeanBasedOnSeatSensors { get; set; }

        float LeanBasedOnInclinometer { get; set; }

        float SteerInput { get; set; }
    }
}
