/*
 * Saves the light barrier emitter's activeOnStart flag. On restore the flag is written back first,
 * so it already holds the saved value when the barrier's state manager runs SetInitialState.
 */
using UnityEngine;

public class LightBarrierGameState : ObjectGameState
{
	LightBarrierEmitter emiter;
	LightBarrierStateManager manager;
	
	protected override void Init()
	{
		emiter = GetComponent<LightBarrierEmitter>();
		manager = GetComponent<LightBarrierStateManager>();
	}
	
	bool activeOnStart;

	protected override void SaveInitialState ()
	{
		activeOnStart = emiter.activeOnStart;
	}
	
	protected override void RestoreInitialState ()
	{
		emiter.activeOnStart = activeOnStart;
		manager.SetInitialState();
	}
}
