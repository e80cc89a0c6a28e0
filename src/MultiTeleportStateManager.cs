/*
 * Applies a multi-teleport state. Its effect colour, destination, origin symbol and destination
 * symbol are copied onto the MultiTeleport, and the PlayMaker FSM on the same object gets "RESET
 * COLOR".
 */
using UnityEngine;

[RequireComponent(typeof(MultiTeleport))]
public class MultiTeleportStateManager : ObjectStateManager
{
	[SerializeField] public MultiTeleportState[] states;

	private MultiTeleport teleport;
	private PlayMakerFSM teleportFsm;
	
	protected override void GetNeededComponents ()
	{
		teleport = this.GetComponent<MultiTeleport>();
		teleportFsm = this.GetComponent<PlayMakerFSM>();
	}

	protected override void ChangeState (int stateID ,bool initial)
	{
		teleport.FXColor = states[stateID].color;
		teleport.Destiny = states[stateID].destiny;
		teleport.OriginSymbol = states[stateID].originSymbol;
		teleport.DestinationSymbol = states[stateID].destinationSymbol;
		teleportFsm.Fsm.Event ("RESET COLOR");
		// Only the initial state calls RestoreAfterRestart; later changes play no sound, unlike
		// TeleportStateManager.
		if(initial){
			teleport.RestoreAfterRestart();
		}
	}
}
[System.Serializable]
public class MultiTeleportState{
	[SerializeField] public AdvancedTeleport.TeleportColor color;
	[SerializeField] public MultiTeleport destiny;
	[SerializeField] public MultiTeleport.TeleportSymbol originSymbol;
	[SerializeField] public MultiTeleport.TeleportSymbol destinationSymbol;
}
