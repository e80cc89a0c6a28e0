/*
 * Saves the assigned simple connector's activeOnStart flag; restore sets the flag back and then
 * calls the connector's RestoreAfterRestart.
 */
using UnityEngine;

public class SimpleConnectorGameState : ObjectGameState
{
	public SimpleConnector connector;
	
	protected override void Init()
	{
	}
	
	bool activeOnStart;

	protected override void SaveInitialState ()
	{
		activeOnStart = connector.activeOnStart;
		
	}
	
	protected override void RestoreInitialState ()
	{
		connector.activeOnStart = activeOnStart;
		connector.RestoreAfterRestart();
	}
}
