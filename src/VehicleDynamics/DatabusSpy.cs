/*
 * Reads or writes one value on the vehicle data bus each update, chosen by channel and id. The
 * field for the unused direction is set to -1, so the inspector shows which way the value flows.
 */
using VehiclePhysics;
using UnityEngine;

namespace VehicleDynamics
{
    public class DatabusSpy : VehicleBehaviour
    {
        public enum Mode
        {
            Read = 0,
            Write = 1,
        }

        [Range(0, 2)]
        public int channel;
        public int id;
        public int write;
        public int read;
        public Mode mode = Mode.Read;

        public override void UpdateVehicle()
        {
            if (mode == Mode.Read)
            {
                read = vehicle.data.Get(channel, id);
                write = -1;
            }
            else
            {
                vehicle.data.Set(channel, id, write);
                read = -1;
            }
        }
    }
}
