/*
 * Read-only instructor settings: vehicle name string, billboard choice and vehicle transmission
 * type.
 */
namespace TellaDor.Configuration {

    public interface IConfigInstructor {
        string ProductInstructorVehicle { get; }
        InstructorBillboard ProductInstVehicleBillboard { get; }
        TransmissionType ProductInstVehicleTransmission { get; }
    }
}
