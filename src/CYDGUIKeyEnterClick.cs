/*
 * Clicks the GUI control on this object when the "GUI OK" input button is pressed, or when Return,
 * keypad Enter or Space is pressed with its own flag turned on. Normally it acts only while the
 * control is in its over state, but a button component with gamepadApplyButton set removes that
 * condition.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Click with Enter-space key")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
public class CYDGUIKeyEnterClick: MonoBehaviour
{
	public bool clickOnReturn = false;
	public bool clickOnKeypadEnter = false;
	public bool clickOnSpace = false;

	SELSAVIAGuiClickComponent clickControl;
	SELSAVIAGuiControlComponent control;

	SELSAVIAGuiButton btn;

	void Start () {
		clickControl = GetComponent<SELSAVIAGuiClickComponent>();
		control = GetComponent<SELSAVIAGuiControlComponent>();
		btn = GetComponent<SELSAVIAGuiButton>();
	}
	
	void Update()
	{
		if(clickControl == null) return;
		// With no button component, or one whose gamepadApplyButton is false, a control that isn't
		// in the over state is ignored.
		if((btn == null) || (btn != null && !btn.gamepadApplyButton))
			if(control.State != SELSAVIAGuiControlComponent.ControlState.over) return;

		// The GUI OK button counts whatever the three key flags are set to.
		bool pressedbtn = GameInput.GetButtonDown("GUI OK");

		if( 
			pressedbtn 
			||
			(Input.GetKeyDown(KeyCode.KeypadEnter) && clickOnKeypadEnter)	|| 
			(Input.GetKeyDown(KeyCode.Return) && clickOnReturn) ||
			(Input.GetKeyDown(KeyCode.Space) && clickOnSpace)
		)
		{
			control.State = SELSAVIAGuiControlComponent.ControlState.active;
			clickControl.DoClick();
		}
	}
}
