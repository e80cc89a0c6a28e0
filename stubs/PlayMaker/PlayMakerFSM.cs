// Stand-in for PlayMaker's PlayMakerFSM component (not the real add-on): holds one Fsm, enters its start state
// at Start and updates the active state's actions every Update. The host builds the machine in code through
// the stand-in-only members of Fsm (AddState, AddTransition, AddGlobalTransition, AddVariable, StartState).
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm = new Fsm();

	public Fsm Fsm {
		get {
			if (fsm.Owner == null) fsm.Owner = this;
			else if (fsm.Owner != this) fsm = fsm.CopyFor(this);
			return fsm;
		}
	}

	public FsmVariables FsmVariables { get { return Fsm.Variables; } }

	/// <summary>Sends the event to the Fsm: the active state's transition for it is followed.</summary>
	public void SendEvent(string eventName) {
		Fsm.Event(eventName);
	}

	void Start() {
		Fsm.Start();
	}

	void Update() {
		Fsm.Update();
	}
}
