/*
 * Saves the multi-teleport's isActiveOnStart flag. Restore writes the flag back first, so it
 * already holds the saved value when the state manager's SetInitialState runs.
 */
using UnityEngine;

public class MultiTeleportGameState : ObjectGameState
{
	MultiTeleport teleport;
	MultiTeleportStateManager manager;
	
	protected override void Init()
	{
		teleport = GetComponent<MultiTeleport>();
		manager = GetComponent<MultiTeleportStateManager>();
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
