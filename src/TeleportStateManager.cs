/*
 * Applies a teleport state: the colour and destination go onto AdvancedTeleport, and the PlayMaker
 * FSM on the same object gets "RESET COLOR". The initial state calls RestoreAfterRestart; later
 * changes play the colour change sound only when one is assigned.
 */
using UnityEngine;
[RequireComponent(typeof(AdvancedTeleport))]
public class TeleportStateManager : ObjectStateManager
{
	[SerializeField] public TeleportState[] states;

	private AdvancedTeleport teleport;
	private PlayMakerFSM teleportFsm;
	
	protected override void GetNeededComponents ()
	{
		teleport = this.GetComponent<AdvancedTeleport>();
		teleportFsm = this.GetComponent<PlayMakerFSM>();
	}

	protected override void ChangeState (int stateID ,bool initial)
	{
		teleport.FXColor = states[stateID].color;
		teleport.Destiny = states[stateID].destiny;
		teleportFsm.Fsm.Event ("RESET COLOR");
		if(initial){
			teleport.RestoreAfterRestart();
		}else if(teleport.changeColorSound != null){ 
			teleport.changeColorSound.Play();
		}
	}
}
[System.Serializable]
public class TeleportState{
	[SerializeField] public AdvancedTeleport.TeleportColor color;
	[SerializeField] public AdvancedTeleport destiny;
}
