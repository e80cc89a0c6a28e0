/*
 * Forwards an OnGUIClick message on this object to the given PlayMaker FSM as the named event.
 */
using UnityEngine;

[RequireComponent (typeof(SELSAVIAGuiClickComponent))] 
[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Send Fsm Event On Click")]
public class SELSAVIASendFSMEventOnClick : MonoBehaviour {

	public PlayMakerFSM Fsm;
	public string eventName;


	void OnGUIClick()
	{
		Fsm.Fsm.Event(eventName);
	}




}
