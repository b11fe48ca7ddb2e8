namespace VehicleFactory
{
    public interface IVehicleConfigurationParser
    {
        T Parse<T>(string json);
    }
}
