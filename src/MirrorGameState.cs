/*
 * Saves the mirror turret's isActive flag and writes it back on restore, before the mirror's state
 * manager runs SetInitialState.
 */
using UnityEngine;

public class MirrorGameState : ObjectGameState
{
	MirrorTurret turret;
	LaserMirrorStateManager manager;
	
	protected override void Init()
	{
		turret = GetComponent<MirrorTurret>();
		manager = GetComponent<LaserMirrorStateManager>();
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
