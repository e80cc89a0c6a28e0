/*
 * Click handler that moves the linked resolution selector to its next resolution when
 * selectNextResolution is set, or to its previous one otherwise.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Resolution Selector button")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
public class SELSAVIAGuiResolutionSelectorButton : MonoBehaviour
{
	public bool selectNextResolution = false;
	public SELSAVIAGuiResolutionSelector resolutionLabel; 

	void OnGUIClick()
	{
		if(selectNextResolution)
			resolutionLabel.SelectNextResolution();
		else
			resolutionLabel.SelectPreviousResolution();
	}
}
