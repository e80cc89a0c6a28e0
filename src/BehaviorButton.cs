/*
 * A button that can switch linked objects to preset states, not only send events to them.
 * InitializeButton sorts each element of every line. An element whose ObjectStateManager is listed
 * in behaviorsChange goes into changeObjects; otherwise its PlayMakerFSM, if any, goes into
 * connectors. On activation a state object saves its current state in lastStates and moves to its
 * configured state. On deactivation it goes back to the saved state, except for Activator buttons.
 * Entering the trigger also deactivates every deactivateButtons entry that has an FSM and sends
 * that entry "DEACTIVATE".
 */
using UnityEngine;
using System.Collections.Generic;

public class BehaviorButton : AbstractPressButton {
	
	//Lineas que contengan a que atunque tengan un fsm, es diferente.
	//La primer key indica la linea, la segunda el elemento en esa linea que esta activando.
	private Dictionary<int , Dictionary<int , PlayMakerFSM>> connectors;
	private Dictionary<int , Dictionary<int , ObjectStateManager>> changeObjects;
	public ChangeBehavior[] behaviorsChange;
	public BehaviorButton[] deactivateButtons;
	private Dictionary<BehaviorButton , PlayMakerFSM> deactivateFsms;

	/// <summary>
	/// Last states that  the objects was in. First entry is the line, the second the element, and the
	/// third the state.
	/// </summary>
	private Dictionary<int , Dictionary<int , int>> lastStates;

	/// <summary>
	/// Must run, through Init, before any trigger, since the other overrides index these
	/// dictionaries; each call rebuilds them from scratch. Every (line, element) pair is visited
	/// once, so Add never meets a duplicate key within one call.
	/// </summary>
	protected override void InitializeButton ()
	{
		connectors = new Dictionary<int , Dictionary<int , PlayMakerFSM>>();
		changeObjects = new Dictionary<int , Dictionary<int , ObjectStateManager>>();
		deactivateFsms = new Dictionary<BehaviorButton , PlayMakerFSM>();
		lastStates = new Dictionary<int , Dictionary<int , int>>();
		for(int i = 0 ; i<ActivateElementLines.Length ; i++){
			for(int j = 0 ; j<ActivateElementLines[i].elements.Length ; j++){
				ObjectStateManager manager = ActivateElementLines[i].elements[j].GetComponent<ObjectStateManager>();
				// An element whose manager is not listed in behaviorsChange falls through to the
				// FSM branch, so it is driven by events instead of states.
				if(manager != null && CanBeChanged(manager.gameObject)){
					if(!changeObjects.ContainsKey(i)){
						changeObjects.Add(i , new Dictionary<int , ObjectStateManager>());
						// lastStates gets an inner dictionary for each line that has a changeable
						// element, so TriggerActivate can write into it by element index.
						lastStates.Add(i , new Dictionary<int , int>());
					}
					changeObjects[i].Add(j , manager);
				}else{
					PlayMakerFSM fsm = ActivateElementLines[i].elements[j].GetComponent<PlayMakerFSM>();
					if(fsm!= null){
						if(!connectors.ContainsKey(i)){
							connectors.Add(i , new Dictionary<int , PlayMakerFSM>());
						}
						connectors[i].Add(j , fsm);
					}
				}
			}
		}
		// A deactivateButtons entry without a PlayMakerFSM is left out entirely, so
		// TriggerEnterEvent never reaches it.
		for(int i = 0 ; i< deactivateButtons.Length ; i++){
			PlayMakerFSM fsm = deactivateButtons[i].GetComponent<PlayMakerFSM>();
			if(fsm!=null){
				deactivateFsms.Add(deactivateButtons[i] , fsm);
			}
		}
	}

	/// <summary>
	/// True when some behaviorsChange entry points to a manager on this GameObject; an empty
	/// behaviorsChange gives false.
	/// </summary>
	private bool CanBeChanged(GameObject go){
		foreach(ChangeBehavior behavior in behaviorsChange){
			if(behavior.manager.gameObject == go){
				return true;
			}
		}
		return false;
	}

	protected override void TriggerEnterEvent (Collider other)
	{
		foreach(BehaviorButton button in deactivateFsms.Keys){
			button.Deactivatebutton();
			deactivateFsms[button].Fsm.Event("DEACTIVATE");
		}
	}


	protected override void TriggerExitEvent (Collider other)
	{
	}

	protected override void TriggerActivate (int line, int elementIndex)
	{
		if (changeObjects.ContainsKey(line) && changeObjects[line].ContainsKey(elementIndex)) {
			// The current state is saved before it changes, so that TriggerDeactivate or
			// Deactivation can restore it. Example: an element in state 0 with changeToState 2 is
			// stored as 0, set to 2, and later set back to 0.
			lastStates[line][elementIndex] = changeObjects[line][elementIndex].CurrentState;
			int changeToState = getChangeState(changeObjects[line][elementIndex]);
			// -1 from getChangeState means no entry matched; the state is then left as it is,
			// though lastStates has still been updated.
			if(changeToState != -1){
				changeObjects[line][elementIndex].SetState(changeToState);
			}
		} else if (connectors.ContainsKey(line) && connectors[line].ContainsKey(elementIndex)) {
			connectors[line][elementIndex].Fsm.Event ("ACTIVATE");
		}
	}


	protected override void TriggerDeactivate (int line, int elementIndex)
	{

		if (changeObjects.ContainsKey(line) && changeObjects[line].ContainsKey(elementIndex)) {
			// Activator buttons leave changed objects in their new state.
			if(Type != AbstractPressButton.ButtonType.Activator){
				if(lastStates.ContainsKey(line) && lastStates[line].ContainsKey(elementIndex)){
					changeObjects[line][elementIndex].SetState(lastStates[line][elementIndex]);
				}
			}
		} else if (connectors.ContainsKey(line) && connectors[line].ContainsKey(elementIndex)) {
			connectors[line][elementIndex].Fsm.Event ("DEACTIVATE");
		}
	}

	protected override void Deactivation (int line, int elementIndex)
	{
		if (changeObjects.ContainsKey(line) && changeObjects[line].ContainsKey(elementIndex)) {
			if(Type == AbstractPressButton.ButtonType.Activator){
				return;
			}
			// Restores the state that TriggerActivate saved for this element.
			changeObjects[line][elementIndex].SetState(lastStates[line][elementIndex]);
		} else if (connectors.ContainsKey(line) && connectors[line].ContainsKey(elementIndex)) {
			connectors[line][elementIndex].Fsm.Event ("DEACTIVATE");
		}
	}

	/// <summary>
	/// Linear search for the first behaviorsChange entry whose manager is this one; its
	/// changeToState is returned, or -1 when none matches. If several entries name the same
	/// manager, only the first counts.
	/// </summary>
	private int getChangeState(ObjectStateManager manager){
		bool found = false;
		int i = 0;
		int changeState = -1;
		while(i < behaviorsChange.Length && !found){
			if(behaviorsChange[i].manager == manager){
				found = true;
				changeState = behaviorsChange[i].changeToState;
			}else{
				i++;
			}
		}
		return changeState;
	}
}
[System.Serializable]
public class ChangeBehavior{
	public ObjectStateManager manager;
	public int changeToState;
}
