/*
 * Keeps one blocking flag per ignition blocker, for gear, key, kill switch and each kickstand, and
 * reports whether any of them holds the ignition. SetVehicle reads the vehicle's input and vehicle
 * data channels and then calls Init. Update calls a check for each blocker every frame.
 */
using UnityEngine;

namespace SMB_Adv.Motorbike
{
    public class SMBIgnitionBlockerController : MonoBehaviour, IVehicleReliant
    {
        public enum BlockerIndex
        {
            GEAR = 0,
            KEY = 1,
            KILLSWITCH = 2,
            L_KICKSTAND = 3,
            R_KICKSTAND = 4
        }

        private VehiclePhysics.VPTwoWheelController vehicle;
        private int[] inputData;
        private int[] vehicleData;

        /// <summary>
        /// Indexed by BlockerIndex cast to int, 0 to 4.
        /// </summary>
        public BlockerItem[] blockers;


        /// <summary>
        /// Replaces the array with five new items, one per BlockerIndex value, so any blocking set
        /// before is lost. IsIgnitionBlocked needs this to have run, or the array is null.
        /// </summary>
        public void Init()
        {
            blockers = new BlockerItem[5];
            ResetBlockersValue();
            print("IgnitioBlocker initialized");
        }

        public void SetVehicle(VehicleDynamics.Vehicle v)
        {
            vehicle = (VehiclePhysics.VPTwoWheelController)v.VehicleBase;
            inputData = vehicle.data.Get(VehiclePhysics.Channel.Input);
            vehicleData = vehicle.data.Get(VehiclePhysics.Channel.Vehicle);
            print("DynamicsController initialized");
            Init();
        }


        /// <summary>
        /// Returns true as soon as one item blocks, and false when none does.
        /// </summary>
        public bool IsIgnitionBlocked()
        {
            foreach (BlockerItem item in blockers)
            {
                if (item.isBlocking) return true;
            }
            return false;
        }

        public class BlockerItem
        {
            public bool isBlocking;
            public void SetIsBlocking(bool value) => isBlocking = value;
        }

        private void ResetBlockersValue()
        {
            for (int i = 0; i < blockers.Length; i++)
            {
                blockers[i] = new BlockerItem();
                blockers[i].isBlocking = false;
            }
        }
        // Update is called once per frame
        void Update()
        {
            CheckGear();
            CheckKey();
            CheckKillSwitch();
            CheckKickstands();
        }

        private void CheckGear()
        {

        }

        private void CheckKillSwitch()
        {

        }

        private void CheckKey()
        {

        }

        private void CheckKickstands()
        {

        }
    }
}
