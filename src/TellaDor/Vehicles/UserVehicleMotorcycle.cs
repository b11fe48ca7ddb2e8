namespace TellaDor.Vehicles
{
    /// <summary>
    /// The user's vehicle when it is the motorbike.
    /// </summary>
    public class UserVehicleMotorcycle : UserVehicle
    {
    }
}
