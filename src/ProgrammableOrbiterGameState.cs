/*
 * Saves the orbiter's angle. On restore the angle is written back before the orbiter's state
 * manager runs SetInitialState, so it is already in place when that runs.
 */
using UnityEngine;

public class ProgrammableOrbiterGameState : ObjectGameState
{
	ProgrammableOrbiter orbiter;
	ProgrammableOrbiterStateManager manager;
	
	protected override void Init()
	{
		orbiter = GetComponent<ProgrammableOrbiter>();
		manager = GetComponent<ProgrammableOrbiterStateManager>();
	}
	
	float initialAngle;

	protected override void SaveInitialState ()
	{
		initialAngle = orbiter.angle;
	}
	
	protected override void RestoreInitialState ()
	{
		orbiter.angle = initialAngle;
		manager.SetInitialState();
	}
}
