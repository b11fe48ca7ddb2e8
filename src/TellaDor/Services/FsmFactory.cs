using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// Holds the objects that carry the simulator's FSMs. An object left unset is found in the scene
    /// as the one whose PlayMakerFSM has the given FSM name.
    /// </summary>
    public class FsmFactory : MonoBehaviour
    {
        public GameObject loginFsm;
        public GameObject simulatorFsm;
        public string loginFsmName = "Login";
        public string simulatorFsmName = "Simulator";

        public GameObject GetLoginFsm()
        {
            return loginFsm != null ? loginFsm : loginFsm = Find(loginFsmName);
        }

        public GameObject GetSimulatorFsm()
        {
            return simulatorFsm != null ? simulatorFsm : simulatorFsm = Find(simulatorFsmName);
        }

        private static GameObject Find(string fsmName)
        {
            foreach (PlayMakerFSM fsm in FindObjectsOfType<PlayMakerFSM>())
            {
                if (fsm.FsmName == fsmName)
                {
                    return fsm.gameObject;
                }
            }
            return null;
        }
    }
}
