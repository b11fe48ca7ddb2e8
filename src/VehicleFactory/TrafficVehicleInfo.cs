namespace VehicleFactory
{
    /// <summary>
    /// The kinds of traffic vehicle the factory can make.
    /// </summary>
    public class TrafficVehicleInfo
    {
        public enum Id
        {
            Car,
            Van,
            Truck,
            Bus,
            Motorbike
        }
    }
}
