// Stand-in for the PlayMakerFSM component of the PlayMaker visual scripting package (not available here).
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField] private string fsmName = "FSM";
    private Fsm fsm;

    public Fsm Fsm
    {
        get
        {
            if (fsm == null)
                fsm = new Fsm { Name = fsmName };
            return fsm;
        }
    }

    public string FsmName
    {
        get { return Fsm.Name; }
        set { fsmName = Fsm.Name = value; }
    }

    public void SendEvent(string eventName) { Fsm.Event(eventName); }

    private void Update() { Fsm.Update(); }
}
