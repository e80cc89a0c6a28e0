/*
 * Keeps a Connector2's activeOnStart flag across a level restart: saved once, then written back on
 * restore before the connector's RestartLevel runs.
 */
using UnityEngine;

public class Connector2GameState : ObjectGameState
{
	Connector2 script;
	
	protected override void Init()
	{
		script = GetComponent<Connector2>();
	}
	
	bool initialActive;

	protected override void SaveInitialState ()
	{
		initialActive = script.activeOnStart;
		
	}
	
	protected override void RestoreInitialState ()
	{
		script.activeOnStart = initialActive;
		script.RestartLevel();
	}
}
