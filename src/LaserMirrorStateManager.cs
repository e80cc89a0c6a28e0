/*
 * Applies a mirror-turret state by setting the turret's horizontal and vertical angles. The
 * initial state calls RestoreAfterRestart on the turret; a later change plays its change sound and
 * makes it search for a target again.
 */
using UnityEngine;
[RequireComponent(typeof(MirrorTurret))]
public class LaserMirrorStateManager : ObjectStateManager
{
	[SerializeField] public LaserMirrorState[] states;

	private MirrorTurret turret;
	
	protected override void GetNeededComponents ()
	{
		turret = this.GetComponent<MirrorTurret>();
	}

	protected override void ChangeState (int stateID,bool initial)
	{
		turret.HAngle = states[stateID].hAngle;
		turret.VAngle = states[stateID].vAngle;
		if(initial){
			turret.RestoreAfterRestart();
		}else{
			turret.changeSound.Play();
			turret.SearchTarget();
		}
	}

}

[System.Serializable]
public class LaserMirrorState{
	[SerializeField] public float hAngle;
	[SerializeField] public float vAngle;
}
