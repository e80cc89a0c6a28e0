/*
 * Applies an antenna state. The chosen state's symbol is copied onto the Antenna, and the
 * PlayMaker FSM on the same object gets "RESET COLOR". A receiver then rechecks its emitter.
 */
using UnityEngine;
[RequireComponent(typeof(Antenna))]
public class AntennaStateManager : ObjectStateManager
{
	[SerializeField] public AntennaState[] States;

	private Antenna antena;
	private PlayMakerFSM antenaFsm;
	
	protected override void GetNeededComponents ()
	{
		antena = this.GetComponent<Antenna>();
		antenaFsm = this.GetComponent<PlayMakerFSM>();
	}

	protected override void ChangeState (int stateID, bool initial)
	{
		// An emitter whose FSM bool "Active" is true first deactivates its destination, before its
		// symbol changes.
		if(antena.isEmitter){
			bool active = antenaFsm.FsmVariables.GetFsmBool("Active").Value;
			if(active){
				//Pasar el estado distinto por conveniencia.
				((EmitterAntenna)antena).DeactivateDestination();
			}
		}
		antena.symbol = States[stateID].symbol;
		antenaFsm.Fsm.Event("RESET COLOR");
		// The check is on the exact type, so a subclass of ReceiverAntenna does not recheck its
		// emitter.
		if(antena.GetType() == typeof(ReceiverAntenna)){
			//Asignar el estado del emisor, si es posible
			((ReceiverAntenna)antena).CheckEmitter(); 
		}
	}

}

[System.Serializable]
public class AntennaState{
	[SerializeField] public MultiTeleport.TeleportSymbol symbol;
}
