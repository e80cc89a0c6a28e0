/*
 * Activates row elements in one of two ways. Elements whose object is named by a ChangeBehavior
 * entry are switched to that entry's target state, with the previous state saved for deactivation
 * to restore; every other element falls back to ACTIVATE and DEACTIVATE events on its PlayMaker
 * machine. InitElement sorts each element into one of these maps, and the trigger hooks check the
 * state map first.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class BehaviorChangerElement : AbstractActivatorElement{
	
	public ChangeBehavior[] behaviorsChange;
	
	protected Dictionary<int, Dictionary<int,ObjectStateManager>> changeObjects;
	/// <summary>
	/// Row to element to the state saved at the last activation; rows are added together with
	/// changeObjects.
	/// </summary>
	protected Dictionary<int, Dictionary<int,int>> lastStates;
	
	protected override void InitElement(){
		
		this.ActivateFSms = new Dictionary<int, Dictionary<int,PlayMakerFSM>>();
		this.changeObjects = new Dictionary<int, Dictionary<int,ObjectStateManager>>();
		this.lastStates = new Dictionary<int, Dictionary<int,int>>();
		
		for (int i = 0; i < ActivateElementLines.Length; i++) {
			
			for (int j = 0; j < ActivateElementLines[i].elements.Length; j++){
				ObjectStateManager sm = ActivateElementLines[i].elements[j].GetComponent<ObjectStateManager>();

				// An element goes to the state map only when its object carries an
				// ObjectStateManager and matches some behaviorsChange entry; otherwise its
				// machine, if it has one, is used.
				if (sm != null && this.CanBeChanged(sm.gameObject))
				{
					if (!this.changeObjects.ContainsKey(i)){
						
						this.changeObjects.Add (i, new Dictionary<int, ObjectStateManager>());
						this.lastStates.Add(i, new Dictionary<int, int>());
					}
					this.changeObjects[i].Add (j, sm);
				}
				else{ //no es un gameobject con data
					PlayMakerFSM activateFSM = ActivateElementLines[i].elements[j].GetComponent<PlayMakerFSM>();
					if (activateFSM != null ){
						if (!this.ActivateFSms.ContainsKey(i)) this.ActivateFSms.Add (i, new Dictionary<int, PlayMakerFSM>());
						this.ActivateFSms[i].Add (j, activateFSM);
					}
				}
			}
		}
		
		// Only machine-driven elements raise the counters; elements switched by state are not
		// counted.
		foreach (int i in ActivateFSms.Keys) {
			foreach (int j in ActivateFSms[i].Keys){
				
				HutongGames.PlayMaker.FsmInt activatorsInc = ActivateFSms[i][j].Fsm.Variables.GetFsmInt("Activators");
				HutongGames.PlayMaker.FsmInt activatorsActive = ActivateFSms[i][j].Fsm.Variables.GetFsmInt("ActivatorsActive");
				if (activatorsInc != null) activatorsInc.Value += 1;
				if (isActive && activatorsActive != null) {
					activatorsActive.Value += 1;
				}
			}
		}
	}
	
	private bool CanBeChanged(GameObject go)
	{
		foreach (ChangeBehavior cb in this.behaviorsChange)
		{
			// Matches by GameObject, while getChangeState matches the manager itself.
			if (cb.manager.gameObject == go) return true;
		}
			return false;
	}
	
	protected override void TriggerActivate(int line, int elementIndex){
		if (changeObjects.ContainsKey(line) && changeObjects[line].ContainsKey(elementIndex)){
			// Saves the state before the change so deactivation can restore it. Deactivating
			// before activating leaves the state as it is, because none has been saved yet.
			this.lastStates[line][elementIndex] = changeObjects[line][elementIndex].CurrentState;
			int state = this.getChangeState(changeObjects[line][elementIndex]);
			// -1 means no entry names this exact manager; the state is then left as it was, though
			// the old state was still saved.
			if (state != -1) changeObjects[line][elementIndex].SetState(state); 
		}
		else if (ActivateFSms.ContainsKey(line) && ActivateFSms[line].ContainsKey(elementIndex))
		{
			ActivateFSms[line][elementIndex].Fsm.Event("ACTIVATE");
		}
	}
	
	protected override void TriggerDeactivate(int line, int elementIndex){
		if(changeObjects.ContainsKey(line) && changeObjects[line].ContainsKey(elementIndex)){
			if(this.lastStates[line].ContainsKey(elementIndex)) changeObjects[line][elementIndex].SetState(this.lastStates[line][elementIndex]);
		}
		else if (ActivateFSms.ContainsKey(line) && ActivateFSms[line].ContainsKey(elementIndex)){
			ActivateFSms[line][elementIndex].Fsm.Event("DEACTIVATE");
		}
	}
	
	private int getChangeState(ObjectStateManager manager){
		bool find = false;
		int i = 0;
		int state = -1;
		
		// Linear search that stops at the first match: with entries [A→2, B→5] and manager B, i
		// goes 0 then 1 and 5 is returned.
		while (i < this.behaviorsChange.Length && !find){
			if (this.behaviorsChange[i].manager == manager){
				find = true;
				state = this.behaviorsChange[i].changeToState;
			} 
			
			else{
				i++;
			}
		}
		return state;
	}
	
}
