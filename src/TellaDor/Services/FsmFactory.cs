using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// Holds the objects that carry the simulator's FSMs.
    /// </summary>
    public class FsmFactory : MonoBehaviour
    {
        public GameObject loginFsm;
        public GameObject simulatorFsm;

        public GameObject GetLoginFsm()
        {
            return loginFsm;
        }

        public GameObject GetSimulatorFsm()
        {
            return simulatorFsm;
        }
    }
}
