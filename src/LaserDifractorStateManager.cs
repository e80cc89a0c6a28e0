/*
 * Applies a diffractor state by copying its diagonal flag to
 * laserDifractorTower.diagonalOrientation. Initial and later changes are handled alike, with no
 * restore, sound or other call.
 */
using UnityEngine;
[RequireComponent(typeof(laserDifractorTower))]
public class LaserDifractorStateManager : ObjectStateManager
{
	[SerializeField] public LaserDifractorState[] states;

	private laserDifractorTower difractor;
	
	protected override void GetNeededComponents ()
	{
		difractor = this.GetComponent<laserDifractorTower>();
	}

	protected override void ChangeState (int stateID,bool initial)
	{
		difractor.diagonalOrientation = states[stateID].diagonal;
	}
}

[System.Serializable]
public class LaserDifractorState{
	[SerializeField] public bool diagonal;
}
