namespace VehicleDatabase
{
    /// <summary>
    /// The fixed description of the user's vehicle from the vehicle database.
    /// </summary>
    public class UserVehicleHelper
    {
        public VehicleSounds VehicleSounds { get; set; }
    }
}
