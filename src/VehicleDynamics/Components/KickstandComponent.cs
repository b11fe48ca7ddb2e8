/*
 * Stores the kickstand's mounted flag; the inspector value is the start state and Mount overwrites
 * it.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class KickstandComponent : MonoBehaviour, IKickstand
    {
        [SerializeField] private bool isMounted;

        public bool IsMounted => isMounted;

        public void Mount(bool mounted)
        {
            isMounted = mounted;
        }
    }
}
