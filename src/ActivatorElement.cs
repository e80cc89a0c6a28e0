/*
 * Drives each row element by sending ACTIVATE and DEACTIVATE events to its PlayMaker state
 * machine. InitElement collects the machines by row and element index and raises counters on each,
 * and the trigger hooks then look up the pair and do nothing when it was never collected.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class ActivatorElement : AbstractActivatorElement{
	
	protected override void InitElement(){
		
		this.ActivateFSms = new Dictionary<int, Dictionary<int,PlayMakerFSM>>();
		for (int i = 0; i < ActivateElementLines.Length; i++) {
			for (int j = 0; j < ActivateElementLines[i].elements.Length; j++){
				PlayMakerFSM activateFSM = ActivateElementLines[i].elements[j].GetComponent<PlayMakerFSM>();
				if (activateFSM != null ){
					// A row gets its inner map only when one of its elements has a machine.
					if (!this.ActivateFSms.ContainsKey(i)) this.ActivateFSms.Add (i, new Dictionary<int, PlayMakerFSM>());
					this.ActivateFSms[i].Add (j, activateFSM);
				}				
			}
		}
		
		foreach (int i in ActivateFSms.Keys) {
			foreach (int j in ActivateFSms[i].Keys){
				
				HutongGames.PlayMaker.FsmInt activatorsInc = ActivateFSms[i][j].Fsm.Variables.GetFsmInt("Activators");
				HutongGames.PlayMaker.FsmInt activatorsActive = ActivateFSms[i][j].Fsm.Variables.GetFsmInt("ActivatorsActive");
				// Each collected entry raises Activators by one, so a machine held by two
				// activators, or twice by one, goes up by two; ActivatorsActive rises only if this
				// activator is already active.
				if (activatorsInc != null) activatorsInc.Value += 1;
				if (isActive && activatorsActive != null) {
					Debug.Log ("Aqui hay una cosa activa");
					activatorsActive.Value += 1;
				}
			}
		}
	}
	
	protected override void TriggerActivate(int line, int elementIndex){
		if (!this.ActivateFSms.ContainsKey(line)) return;
		if (!this.ActivateFSms[line].ContainsKey(elementIndex)) return;
		this.ActivateFSms[line][elementIndex].Fsm.Event("ACTIVATE");
	}
	
	protected override void TriggerDeactivate(int line, int elementIndex){
		if (!this.ActivateFSms.ContainsKey(line)) return;
		if (!this.ActivateFSms[line].ContainsKey(elementIndex)) return;
		this.ActivateFSms[line][elementIndex].Fsm.Event("DEACTIVATE");
	}
	
}
