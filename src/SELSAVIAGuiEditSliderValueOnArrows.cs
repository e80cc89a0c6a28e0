/*
 * Lets a controller nudge a slider while its control is highlighted. Horizontal sliders step with
 * left and right, vertical ones with up and down, by sliderValueStep for each press, and the
 * result is clamped to the slider's range.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiSlider))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Edit Slider Value with Arrow Keys")]
public class SELSAVIAGuiEditSliderValueOnArrows : MonoBehaviour
{
	public float sliderValueStep; 
	
	SELSAVIAGuiControlComponent control;
	
	SELSAVIAGuiSlider slider;

	void Start()
	{
		control = GetComponent<SELSAVIAGuiControlComponent>();
		slider = GetComponent<SELSAVIAGuiSlider>();
	}
	

	void Update()
	{	
		if(!GameInput.UsingAController)
			return;
		
		if (control.State != SELSAVIAGuiControlComponent.ControlState.over)
			return;	
		
		if(slider.orientation == SELSAVIAGuiSlider.Orientation.Horizontal)
		{
			if(GameInput.GetButtonDown("GUI Left"))
				slider.currentValue -= sliderValueStep;
			if (GameInput.GetButtonDown("GUI Right"))
				slider.currentValue += sliderValueStep;
		}
		else
		{
			if(GameInput.GetButtonDown("GUI Up"))
				slider.currentValue += sliderValueStep;
			if (GameInput.GetButtonDown("GUI Down"))
				slider.currentValue -= sliderValueStep;		
		}
	
		// Clamping runs after the step: with min 0, max 1, step 0.3 and value 0.9, Right gives
		// 1.2, which is cut back to 1.
		if(slider.currentValue>slider.maxValue)
			slider.currentValue=slider.maxValue; 
		if(slider.currentValue<slider.minValue)
			slider.currentValue=slider.minValue;		
	}
}
