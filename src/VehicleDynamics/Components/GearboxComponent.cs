/*
 * Exposes gearbox state: the raw gear from vehicle data and the automatic mode converted by
 * GearboxEnumUtils. IsAutomatic comes only from the serialized flag.
 */
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    public class GearboxComponent : VehicleDataComponent, IGearbox
    {
        [SerializeField] private bool automatic;

        public bool IsAutomatic() => automatic;

        public int Gear() => GetData(Channel.Vehicle, VehicleData.GearboxGear);

        public AutomaticGearMode GetAutomaticMode()
        {
            return GearboxEnumUtils.FromVPAutomaticGear(GetData(Channel.Input, InputData.AutomaticGear));
        }
    }
}
