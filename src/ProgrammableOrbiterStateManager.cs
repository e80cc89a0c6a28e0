/*
 * Applies an orbiter state by copying the behavior, target angle, ping-pong limits, step angle,
 * step time and look-at-centre flag onto the ProgrammableOrbiter. It then resets the orbiter's
 * state variables. Only the initial state also calls RestoreAfterRestart; later changes play no
 * sound.
 */
using UnityEngine;
[RequireComponent(typeof(ProgrammableOrbiter))]
public class ProgrammableOrbiterStateManager : ObjectStateManager
{
	[SerializeField] public ProgrammableOrbiterState[] states;

	private ProgrammableOrbiter orbiter;
	
	protected override void GetNeededComponents ()
	{
		orbiter = this.GetComponent<ProgrammableOrbiter>();
	}
	
	protected override void ChangeState (int stateID,bool initial)
	{
		orbiter.behavior = states[stateID].behavior;
		orbiter.targetAngle = states[stateID].targetAngle;
		orbiter.minPingPongAngle = states[stateID].minPingPongAngle;
		orbiter.maxPingPongAngle = states[stateID].maxPingPongAngle;
		// The state's angleStep is written to the orbiter's stepAngle.
		orbiter.stepAngle = states[stateID].angleStep;
		orbiter.stepTime = states[stateID].stepTime;
		orbiter.forceLookAtCenter = states[stateID].forceLookAtCenter;
		// The reset runs for both initial and later changes, and always before any restore.
		orbiter.ResetStateVariables();
		if(initial){
			orbiter.RestoreAfterRestart();
		}
	}
}

[System.Serializable]
public class ProgrammableOrbiterState{
	[SerializeField] public ProgrammableOrbiter.OrbitBehavior behavior;
	[SerializeField] public float targetAngle;
	[SerializeField] public float minPingPongAngle;
	[SerializeField] public float maxPingPongAngle;
	[SerializeField] public bool forceLookAtCenter;
	[SerializeField] public float angleStep;
	[SerializeField] public float stepTime;
}
