/*
 * Sets its yes/no label from the stored gamepad rumble preference each time the component is
 * enabled.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Full Screen Toggle")]
public class SELSAVIAGuiGamepadRumbleToggle : SELSAVIAGuiYesNoToggle
{
	void Start()
	{
		
	}
	
	void OnEnable()
	{
		label.Value = SELSAVIAGameProperties.Instance.gamepadRumble;
	}
	
}
