/*
 * Responds to emitters sharing its symbol: Activate and Deactivate send the matching event to its
 * own state machine and pass on to an optional BehaviorChangerElement on the same object.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class ReceiverAntenna : Antenna {
	
	BehaviorChangerElement activator;
	PlayMakerFSM fsm;
	
	EmitterAntenna[] emitters;
	bool isActivated;
	
	void Start(){
		emitter = false;
		this.isActivated = false;
		this.fsm = this.GetComponent<PlayMakerFSM>();
		this.emitters = (EmitterAntenna[])FindSceneObjectsOfType (typeof(EmitterAntenna));
		this.activator = this.GetComponent<BehaviorChangerElement>();
	}
	
	
	public void Activate(){
		// The flag stops repeated calls from resending events.
		if (isActivated) return;
		this.fsm.Fsm.Event ("ACTIVATE");
		if (activator != null) this.activator.Activate ();
		this.isActivated = true;
	}
	
	public void Deactivate(){
		if (!isActivated) return;
		this.fsm.Fsm.Event ("DEACTIVATE");
		if (activator != null) activator.Deactivate();
		this.isActivated = false;
	}
	
	public void CheckEmitter(){
		// Null until Start has run.
		if (emitters == null) return;
		bool find = false;
		for (int i = 0; i < emitters.Length; i++) {
			// One matching emitter with ActiveOnStart set is enough.
			if (emitters[i].symbol == this.symbol && emitters[i].ActiveOnStart) find = true;
		}
		
		if (find) this.Activate ();
		else this.Deactivate ();
	}
}
