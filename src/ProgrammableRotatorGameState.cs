/*
 * Saves nothing itself; restoring the level only calls SetInitialState on the rotator's state
 * manager, found on the same object.
 */
using UnityEngine;

public class ProgrammableRotatorGameState : ObjectGameState
{
	ProgrammableRotator rotator;
	ProgrammableRotatorStateManager manager;
	
	protected override void Init()
	{
		this.rotator = GetComponent<ProgrammableRotator>();
		manager = GetComponent<ProgrammableRotatorStateManager>();
	}
	
	protected override void SaveInitialState ()
	{
		
	}
	
	protected override void RestoreInitialState ()
	{
		manager.SetInitialState();
	}
}
