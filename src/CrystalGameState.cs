/*
 * Keeps the Goal's reached flag from the saved level state and, on restore, sets it back before
 * calling RestoreCheckpoint on the goal.
 */
using UnityEngine;

[RequireComponent(typeof(Goal))]
public class CrystalGameState : ObjectGameState
{
	Goal script;
	
	protected override void Init()
	{
		script = GetComponent<Goal>();
	}
	
	bool onStartReached;

	protected override void SaveInitialState ()
	{
		onStartReached = script.reached;
		
	}
	
	protected override void RestoreInitialState ()
	{
		script.reached = onStartReached;
		script.RestoreCheckpoint();
	}
}
