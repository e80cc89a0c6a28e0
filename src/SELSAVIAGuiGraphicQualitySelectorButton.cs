/*
 * Click handler that moves the linked quality label one step up when increaseQuality is set,
 * otherwise one step down; the label makes the change itself.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Graphic Quality Selector button")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
public class SELSAVIAGuiGraphicQualitySelectorButton : MonoBehaviour
{
	public bool increaseQuality = false;
	public SELSAVIAGuiGraphicQualitySelectorLabel graphicQualityLabel; 

	void OnGUIClick()
	{
		if(increaseQuality)
			graphicQualityLabel.IncreaseQuality();
		else
			graphicQualityLabel.DecreaseQuality();
	}
}
