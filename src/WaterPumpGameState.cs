/*
 * Saves nothing; restoring the level only calls SetInitialState on the assigned water pump state
 * manager.
 */
using UnityEngine;

public class WaterPumpGameState : ObjectGameState
{
	public WaterPumpStateManager manager;
	
	protected override void Init()
	{
	}
	
	protected override void SaveInitialState ()
	{
	}
	
	protected override void RestoreInitialState ()
	{
		manager.SetInitialState();
	}
}
