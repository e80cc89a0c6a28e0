/*
 * On enable, fixes the slider range at 0.1 to 3.0 and sets the slider to the stored mouse
 * sensitivity; RestorValue sets it back to that stored value.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Mouse Sensitivity Slider")]
[RequireComponent(typeof(SELSAVIAGuiSlider))]
public class SELSAVIAGuiMouseSensitivitySlider : MonoBehaviour
{				
	SELSAVIAGuiSlider slider;
	
	void OnEnable()
	{
		slider = GetComponent<SELSAVIAGuiSlider>();
		slider.maxValue=3.0f;
		slider.minValue=0.1f;
		slider.currentValue= SELSAVIAGameProperties.Instance.mouseSensitivity;
	}
		
	void RestorValue()
	{
		slider.currentValue= SELSAVIAGameProperties.Instance.mouseSensitivity;
	}	
}
