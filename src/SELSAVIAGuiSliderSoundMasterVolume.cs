/*
 * Binds a 0 to 1 slider to the master volume. OnEnable loads the current volume into the slider.
 * Update writes the slider value back and fires the volume-changed event, but only when the two
 * values differ.
 */
using UnityEngine;
[RequireComponent(typeof (SELSAVIAGuiSlider))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Sound Master Volume Slider")]
public class SELSAVIAGuiSliderSoundMasterVolume : MonoBehaviour
{
	private SELSAVIAGuiSlider slider;
	
	[HideInInspector]
	public float InitialValue;
	
	private void OnEnable()
	{
		this.slider = base.GetComponent<SELSAVIAGuiSlider>();
        this.slider.minValue = 0.0f;
        this.slider.maxValue = 1.0f;
        this.slider.currentValue = SELSAVIAAudio.Instance.MasterChannelVolume;
		// InitialValue keeps the value from enable time until SaveValue replaces it.
		this.InitialValue = this.slider.currentValue;
	}
	
	private void Update()
	{
		if(SELSAVIAAudio.Instance.MasterChannelVolume != this.slider.currentValue)
		{
            SELSAVIAAudio.Instance.MasterChannelVolume = this.slider.currentValue;
			SELSAVIAAudio.Instance.SendVolumeChangedEvent();
		}
	}
	
	public void SaveValue()
	{
		this.InitialValue = this.slider.currentValue;
	}
}
