/*
 * A button that drives linked objects only through PlayMaker events. InitializeButton maps every
 * element that has a PlayMakerFSM by line and element index. Activation sends "ACTIVATE", both
 * deactivation paths send "DEACTIVATE", and elements without an FSM are skipped. It also registers
 * this button in each target FSM's activator counters.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Este script es para activar un elemento con la presión de un grupo de botones.
/// </summary>
[AddComponentMenu("Six Sides of the World/Gameplay/Button")]
public class PressButton : AbstractPressButton {
	Dictionary<int , Dictionary<int , PlayMakerFSM>> ActivateFSms;

	protected override void InitializeButton ()
	{

		ActivateFSms = new Dictionary<int, Dictionary<int, PlayMakerFSM>>();
		for(int i = 0 ; i<ActivateElementLines.Length ; i++){
			for(int j = 0 ; j<ActivateElementLines[i].elements.Length ; j++){
				PlayMakerFSM fsm = ActivateElementLines[i].elements[j].GetComponent<PlayMakerFSM>();
				if(fsm!= null){
					if(!ActivateFSms.ContainsKey(i)){
						ActivateFSms.Add(i , new Dictionary<int , PlayMakerFSM>());
					}
					ActivateFSms[i].Add(j , fsm);
				}
			}
		}
		// Each target FSM counts its activators. "Activators" grows by one for every mapped
		// element, and "ActivatorsActive" also grows when this button is already active. Example:
		// two buttons reaching one FSM, one starting active, leave it at 2 and 1.
		foreach(int line in ActivateFSms.Keys){
			foreach(int element in ActivateFSms[line].Keys){
				HutongGames.PlayMaker.FsmInt activators	= ActivateFSms[line][element].Fsm.Variables.GetFsmInt("Activators");
				HutongGames.PlayMaker.FsmInt activatorsActive	= ActivateFSms[line][element].Fsm.Variables.GetFsmInt("ActivatorsActive");
				if(activators!=null){
					// ActivatorsActive is touched only when the FSM also has Activators.
					activators.Value+=1;
					if(isActive && activatorsActive!=null){
						activatorsActive.Value += 1;
					}
				}
			}
		}
		
	}

	protected override void TriggerActivate (int line, int elementIndex)
	{
			// A missing line or element means that element had no FSM, so nothing is sent.
			if (!ActivateFSms.ContainsKey (line)) {
				return;
			}
			if (!ActivateFSms [line].ContainsKey (elementIndex)) {
				return;
			}
			ActivateFSms [line] [elementIndex].Fsm.Event ("ACTIVATE");
	}

	protected override void TriggerDeactivate (int line, int elementIndex)
	{
		
		if(!ActivateFSms.ContainsKey(line)){
			return;
		}
		if(!ActivateFSms[line].ContainsKey(elementIndex)){
			return;
		}
		ActivateFSms[line][elementIndex].Fsm.Event("DEACTIVATE"); 
	}

	/// <summary>
	/// Sends the same event as TriggerDeactivate, so both deactivation paths act alike for this
	/// button.
	/// </summary>
	protected override void Deactivation (int line, int elementIndex)
	{
		if(!ActivateFSms.ContainsKey(line)){
			return;
		}
		if(!ActivateFSms[line].ContainsKey(elementIndex)){
			return;
		}
		ActivateFSms[line][elementIndex].Fsm.Event("DEACTIVATE"); 
	}

	protected override void TriggerEnterEvent (Collider other)
	{
	}

	protected override void TriggerExitEvent (Collider other)
	{
	}
}
