/*
 * Lets one configurable key click the GUI control on the same object, but only while that control
 * is in its over state; the press sets the control active and then fires its click.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Click with a key")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
public class CYDGUIClickOnKey: MonoBehaviour
{
	public KeyCode ClickOnKey;
	SELSAVIAGuiClickComponent clickControl;
	SELSAVIAGuiControlComponent control;

	void Start () {
		clickControl = GetComponent<SELSAVIAGuiClickComponent>();
		control = GetComponent<SELSAVIAGuiControlComponent>();
	}
	
	void Update()
	{
		if(clickControl == null) return;
		if(control.State != SELSAVIAGuiControlComponent.ControlState.over) return;

		if(Input.GetKeyDown(ClickOnKey))
		{
			// The state moves to active before DoClick, so holding or repeating the key can't
			// click again until the state goes back to over.
			control.State = SELSAVIAGuiControlComponent.ControlState.active;
			clickControl.DoClick();
		}
	}
}
