/*
 * Applies a light-barrier state by setting the beam type and calling updateEmitter at once. The
 * initial state also calls RestoreAfterRestart; a later change plays the barrier's change sound
 * instead.
 */
using UnityEngine;
[RequireComponent(typeof(LightBarrierEmitter))]
public class LightBarrierStateManager : ObjectStateManager
{
	[SerializeField] public LightBarrierState[] states;

	private LightBarrierEmitter barrier;
	
	protected override void GetNeededComponents ()
	{
		barrier = this.GetComponent<LightBarrierEmitter>();
	}
	
	protected override void ChangeState (int stateID,bool initial)
	{
		barrier.type = states[stateID].type;
		barrier.updateEmitter();
		if(initial){
			barrier.RestoreAfterRestart();
		}else{
			barrier.changeSound.Play();
		}
	}
}

[System.Serializable]
public class LightBarrierState{
	[SerializeField] public LightBarrierEmitter.BeamType type;
}
