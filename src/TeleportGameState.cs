/*
 * Saves the advanced teleport's isActiveOnStart flag. On restore the flag is written back before
 * the teleport's state manager runs SetInitialState.
 */
using UnityEngine;

public class TeleportGameState : ObjectGameState
{
	AdvancedTeleport teleport;
	TeleportStateManager manager;
	
	protected override void Init()
	{
		teleport = GetComponent<AdvancedTeleport>();
		manager = GetComponent<TeleportStateManager>();
	}
	
	bool initialActive;

	protected override void SaveInitialState ()
	{
		initialActive = teleport.isActiveOnStart;
		
	}
	
	protected override void RestoreInitialState ()
	{
		teleport.isActiveOnStart = initialActive;
		manager.SetInitialState();
	}
}
