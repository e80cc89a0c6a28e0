/*
 * Saves the laser turret's isActive flag. Restore sets the flag back first, so it already holds
 * the saved value when the turret's state manager runs SetInitialState.
 */
using UnityEngine;

public class LasertTurretGameState : ObjectGameState
{
	LaserTurret turret;
	LaserTurretStateManager manager;
	
	protected override void Init()
	{
		turret = GetComponent<LaserTurret>();
		manager = GetComponent<LaserTurretStateManager>();
	}
	
	bool initialActive;

	protected override void SaveInitialState ()
	{
		initialActive = turret.isActive;
		
	}
	
	protected override void RestoreInitialState ()
	{
		turret.isActive = initialActive;
		manager.SetInitialState();
	}
}
