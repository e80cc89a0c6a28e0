/*
 * On click, sets the control component on the same object to targetState. The control is fetched
 * in Start, which must run before a click is handled.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Set Control State On Click")]
public class SELSAVIAGuiSetControlStateOnClick : MonoBehaviour
{
	public SELSAVIAGuiControlComponent.ControlState targetState; 
	
	SELSAVIAGuiControlComponent control;
	

	void Start()
	{		
		control = GetComponent<SELSAVIAGuiControlComponent>();							
	}
	
	void OnGUIClick()
	{
		control.State = targetState;
	}
}
