/*
 * Applies a laser-turret state by copying every field of the chosen LaserTurretState onto the
 * LaserTurret on the same object. The initial state calls RestoreAfterRestart. A later one resets
 * the turret and makes it search again only when the behavior check or the vertical angle changed.
 */
using UnityEngine;

public class LaserTurretStateManager : ObjectStateManager
{
	[SerializeField] public LaserTurretState[] states;

	private LaserTurret turret;
	/// <summary>
	/// Counts the non-initial resets; it is used only in the log message.
	/// </summary>
	private int changed = 0;
	
	protected override void GetNeededComponents ()
	{
		turret = this.GetComponent<LaserTurret>();
	}

	protected override void ChangeState (int stateID,bool initial)
	{
		// Compared before assignment. This is true whenever the turret is not currently Rotating,
		// even when its behavior stays the same; it is false only for Rotating staying Rotating.
		// So a Rotating turret whose HAngle alone changes gets no reset.
		bool changedBehavior = turret.Behavior != states[stateID].Behavior || turret.Behavior != LaserTurret.TurretBehaviors.Rotating;
		bool changedVAngle   = turret.VAngle != states[stateID].VAngle;
		turret.Behavior = states[stateID].Behavior;
		turret.HAngle = states[stateID].HAngle;
		turret.VAngle = states[stateID].VAngle;
		turret.rotationSpeed = states[stateID].RotationSpeed;
		turret.PingPongMinHAngle = states[stateID].PingPongMinHAngle;
		turret.PingPongMaxHAngle = states[stateID].PingPongMaxHAngle;
		turret.AngleStep = states[stateID].AngleStep;
		turret.StepTime = states[stateID].StepTime;
		turret.SearchSpeed = states[stateID].SearchSpeed;
		turret.ControlTarget = states[stateID].ControlTarget;
		if(initial){
			turret.RestoreAfterRestart();
		}else if(changedBehavior || changedVAngle){
			turret.ResetStateVariables();
			turret.SearchTarget();
			Debug.Log("TURRET CHANGEEEEED " + changed);
			changed++;
		}
	}
}
[System.Serializable]
public class LaserTurretState{
	[SerializeField] public LaserTurret.TurretBehaviors Behavior;
	[SerializeField] public float HAngle;
	[SerializeField] public float VAngle;
	[SerializeField] public float RotationSpeed;
	[SerializeField] public float PingPongMinHAngle;
	[SerializeField] public float PingPongMaxHAngle;
	[SerializeField] public float AngleStep;
	[SerializeField] public float StepTime;
	[SerializeField] public float SearchSpeed;
	[SerializeField] public Transform ControlTarget;
}
