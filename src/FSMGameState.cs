/*
 * Saves nothing; restoring the level sends the RESTARTLEVEL event to the assigned PlayMaker state
 * machine.
 */
using UnityEngine;

public class FSMGameState : ObjectGameState
{
	public PlayMakerFSM fsm;
	
	protected override void Init()
	{
	}
	
	protected override void SaveInitialState ()
	{
		
	}
	
	protected override void RestoreInitialState ()
	{
		fsm.SendEvent("RESTARTLEVEL");
	}
}
