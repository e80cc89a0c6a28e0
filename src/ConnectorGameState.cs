/*
 * Saves a Connector's activeOnStart flag and, on restore, writes it back before calling
 * RestartLevel, so the connector restarts with it.
 */
using UnityEngine;

public class ConnectorGameState : ObjectGameState
{
	Connector script;
	
	protected override void Init()
	{
		script = GetComponent<Connector>();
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
