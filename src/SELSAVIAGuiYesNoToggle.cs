/*
 * Holds the yes/no label that the full-screen and rumble toggles set in OnEnable.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Full Screen Toggle")]
public class SELSAVIAGuiYesNoToggle : MonoBehaviour
{
	public YesNoToggleLabel label;
	
	void Start()
	{
		
	}	
}
