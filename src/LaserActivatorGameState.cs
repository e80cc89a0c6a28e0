using UnityEngine;

/// <summary>
/// Saves two flags of the tower and one of the changer. Each field is written back before that
/// object's own restore call runs.
/// </summary>
public class LaserActivatorGameState : ObjectGameState
{
	LaserActivatorTower activator;
	BehaviorChangerElement changer;
	
	protected override void Init()
	{
		activator = GetComponent<LaserActivatorTower>();
		changer = GetComponent<BehaviorChangerElement>();
	}
	
	bool initialSpotted, initialActive, activatorActive;
	
	protected override void SaveInitialState ()
	{
		initialSpotted = activator.spotted;
		initialActive = activator.isActive;
		activatorActive = changer.isActive;
	}
	
	protected override void RestoreInitialState ()
	{
		activator.spotted = initialSpotted;
		activator.isActive = initialActive;
		activator.RestoreAfterRestart();
		changer.isActive = activatorActive;
		changer.RestoreAfterRestart();
	}
}
