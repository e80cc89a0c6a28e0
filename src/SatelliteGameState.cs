/*
 * Saves the satellite's activeOnStart flag and, on restore, writes it back before the satellite
 * rebuilds itself with RestoreAfterRestart.
 */
using UnityEngine;

public class SatelliteGameState : ObjectGameState
{
	Satellite satellite;
	
	protected override void Init()
	{
		satellite = GetComponent<Satellite>();
	}
	
	bool initialActive;

	protected override void SaveInitialState ()
	{
		initialActive = satellite.activeOnStart;
	}
	
	protected override void RestoreInitialState ()
	{
		satellite.activeOnStart = initialActive;
		satellite.RestoreAfterRestart();
	}
}
