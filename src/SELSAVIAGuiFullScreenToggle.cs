/*
 * Sets its yes/no label to the current full-screen state each time the component is enabled.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Full Screen Toggle")]
public class SELSAVIAGuiFullScreenToggle : SELSAVIAGuiYesNoToggle
{
	void Start()
	{
		
	}
	
	void OnEnable()
	{
		label.Value = Screen.fullScreen;
	}
	
}
