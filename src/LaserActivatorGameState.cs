/*
 * Saves the laser activator tower's spotted and isActive flags, plus the isActive flag of the
 * behavior changer on the same object. Restore writes each flag back, then has each component
 * rebuild itself through RestoreAfterRestart, the tower first.
 */
using UnityEngine;

public class LaserActivatorGameState : ObjectGameState
{
	LaserActivatorTower activator;
	BehaviorChangerElement changer;
	
	protected override void Init()
	{
		activator = GetComponent<LaserActivatorTower>();
		changer = GetComponent<BehaviorChangerElement>();
	}
	
	bool initialSpotted, initialActive, initialChangerActive;
	
	protected override void SaveInitialState ()
	{
		initialSpotted = activator.spotted;
		initialActive = activator.isActive;
		initialChangerActive = changer.isActive;
	}
	
	protected override void RestoreInitialState ()
	{
		activator.spotted = initialSpotted;
		activator.isActive = initialActive;
		activator.RestoreAfterRestart();
		changer.isActive = initialChangerActive;
		changer.RestoreAfterRestart();
	}
}
