/*
 * On click, flips the linked yes/no label; nothing is saved here.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Resolution Selector button")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
public class SELSAVIAGuiYesNoToggleButton : MonoBehaviour
{
	public YesNoToggleLabel label;

	void OnGUIClick()
	{
		label.Toggle();
	}
}
