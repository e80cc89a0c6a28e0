/*
 * Click handler that steps the linked speed label to its next speed when selectNextSpeed is set,
 * or to its previous one otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
public class SELSAVIAGuiPuzzleSpeedSelectorButton : MonoBehaviour
{	
	public bool selectNextSpeed;
	public SELSAVIAGuiPuzzleSpeedSelectorLabel speedLabel;

	void OnGUIClick()
	{
		if(selectNextSpeed)
			speedLabel.SelectNextSpeed();
		else
			speedLabel.SelectPreviousSpeed();
	}
}
