/*
 * Saves the wormhole's opened flag and, on restore, sets it back before calling RestoreCheckpoint
 * on the wormhole.
 */
using UnityEngine;

[RequireComponent(typeof(wormhole))]
public class WormholeGameState : ObjectGameState
{
	wormhole hole;
	
	protected override void Init()
	{
		hole = GetComponent<wormhole>();
	}
	
	bool onStartOpened;
	bool onCheckpointOpened;

	protected override void SaveInitialState ()
	{
		onStartOpened = hole.opened;
		
	}
	
	protected override void RestoreInitialState ()
	{
		hole.opened = onStartOpened;
		hole.RestoreCheckpoint();
	}
}
