namespace VehicleDatabase
{
    /// <summary>
    /// The vehicle database; the HUD panels take it but look nothing up yet.
    /// </summary>
    public class VehicleDatabaseService : IVehicleDatabaseService
    {
    }
}
