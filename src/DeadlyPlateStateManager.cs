/*
 * Applies a deadly-plate state: the state's flag goes to DeadlyPlate.isDeadly and the plate's
 * PlayMaker FSM gets "RESET COLOR". Initial and later changes are handled alike.
 */
using UnityEngine;
[RequireComponent(typeof(DeadlyPlate))]
public class DeadlyPlateStateManager : ObjectStateManager
{
	[SerializeField] public DeadlyPlateState[] states;

	private DeadlyPlate plate;
	private PlayMakerFSM fsm;

	protected override void GetNeededComponents ()
	{
		plate = this.GetComponent<DeadlyPlate>();
		fsm = this.GetComponent<PlayMakerFSM>();
	}
	
	protected override void ChangeState (int stateID,bool initial)
	{
		plate.isDeadly = states[stateID].deadly;
		fsm.Fsm.Event("RESET COLOR");
	}
}

[System.Serializable]
public class DeadlyPlateState{
	[SerializeField] public bool deadly;
}
