using UnityEngine;

namespace VehicleFactory
{
    public class VehicleConfigurationParserService : IVehicleConfigurationParser
    {
        public T Parse<T>(string json)
        {
            return JsonUtility.FromJson<T>(json);
        }
    }
}
