using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    /// <summary>
    /// Turns the key status into the Key input: II starts the engine unless blocked, I keeps it
    /// on, O locks it.
    /// </summary>
    public class IgnitionControllerComponent : VehicleDataComponent, IIgnitionController
    {
        public const int KeyLock = -1;
        public const int KeyOn = 0;
        public const int KeyStart = 1;

        [SerializeField] private IgnitionState status = IgnitionState.Off;
        [SerializeField] private bool isBlocked;

        public IgnitionState Status => status;
        public bool IsBlocked => isBlocked;

        public void SetBlocked(bool blocked)
        {
            isBlocked = blocked;
        }

        public void SetKeyStatus(IgnitionState newStatus)
        {
            status = newStatus;
            int key = KeyLock;
            if (status == IgnitionState.II)
            {
                key = isBlocked ? KeyOn : KeyStart;
            }
            else if (status == IgnitionState.I)
            {
                key = KeyOn;
            }
            SetData(Channel.Input, InputData.Key, key);
        }
    }
}
