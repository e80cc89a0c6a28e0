/*
 * Applies a water-pump state by setting the pump's target marker level and, when the state has
 * any, its target water scales.
 */
using UnityEngine;
[RequireComponent(typeof(WaterPump))]
public class WaterPumpStateManager : ObjectStateManager
{
	[SerializeField] public WaterPumpState[] states;
	private WaterPump pump;
	
	protected override void GetNeededComponents ()
	{
		pump = this.GetComponent<WaterPump>();
	}

	protected override void ChangeState (int stateID,bool initial)
	{
		// A later change calls changeTargetLevel before the new target is written. The initial
		// state instead sets markerLevel to the state's level directly, then restores the pump at
		// the end.
		if(!initial){
			pump.changeTargetLevel();
		}else{
			pump.markerLevel = states[stateID].markerLevel;
		}
		pump.targetMarkerLevel = states[stateID].markerLevel;
		 
		// A null or empty waterScale keeps the pump's previous targets. The target array is
		// reallocated only when its length differs, then filled element by element.
		if(states[stateID].waterScale != null && states[stateID].waterScale.Length > 0){
			if(pump.targetWaterScale.Length != states[stateID].waterScale.Length){
				pump.targetWaterScale = new float[states[stateID].waterScale.Length];
			}
			for(int i = 0 ; i<states[stateID].waterScale.Length ; i++){
				pump.targetWaterScale[i] = states[stateID].waterScale[i];
			}
		}
		if(initial){
			pump.RestoreAfterRestart();
		}
	}
}

[System.Serializable]
public class WaterPumpState{
	[SerializeField] public float markerLevel;
	[SerializeField] public float[] waterScale;
}
