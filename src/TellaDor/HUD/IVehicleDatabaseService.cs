namespace VehicleDatabase
{
    /// <summary>
    /// Looks up vehicles in the vehicle database.
    /// </summary>
    public interface IVehicleDatabaseService
    {
    }
}
