/*
 * Switches on or off every receiver antenna that shares this emitter's symbol, using the receiver
 * list found once in Start; ActiveOnStart keeps the last choice, which receivers read in
 * CheckEmitter.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class EmitterAntenna : Antenna {
	
	public bool ActiveOnStart;
	private ReceiverAntenna[] receivers;
	
	void Start () {
		emitter = true;
		this.receivers = (ReceiverAntenna[])FindSceneObjectsOfType (typeof(ReceiverAntenna));
		this.setSymbols();
	}
	
	public void ActivateDestination(){
		ActiveOnStart = true;
		for (int i = 0; i < receivers.Length; i++) {
			if (receivers[i].symbol == this.symbol) receivers[i].Activate ();
		}
	}
	
	public void DeactivateDestination(){
		ActiveOnStart = false;
		for (int i = 0; i < receivers.Length; i++) {
			if (receivers[i].symbol == this.symbol) receivers[i].Deactivate ();
		}
	}

}
