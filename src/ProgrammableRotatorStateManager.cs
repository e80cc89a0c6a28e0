/*
 * Applies a rotator state by setting only its target angle. The initial state calls
 * RestoreAfterRestart on the rotator; a later change plays its change sound instead.
 */
using UnityEngine;
[RequireComponent(typeof(ProgrammableRotator))]
public class ProgrammableRotatorStateManager : ObjectStateManager
{
	[SerializeField] public ProgrammableRotatorState[] states;
	private ProgrammableRotator rotator;
	protected override void GetNeededComponents ()
	{
		rotator = this.GetComponent<ProgrammableRotator>();
	}
	
	protected override void ChangeState (int stateID,bool initial)
	{
		rotator.targetAngle = states[stateID].targetAngle;
		if(initial){
			rotator.RestoreAfterRestart();
		}else{
			rotator.changeSound.Play();
		}
	}
}

[System.Serializable]
public class ProgrammableRotatorState{
	[SerializeField] public float targetAngle;
}
