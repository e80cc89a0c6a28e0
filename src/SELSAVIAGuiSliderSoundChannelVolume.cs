/*
 * Ties a slider to one named sound channel: enabling sets the slider to a 0..1 range starting at
 * the channel's volume, and each frame any difference is written back to the channel and the
 * volume-changed event is raised.
 */
using UnityEngine;

/// <summary>
/// Controlar el volumen de un canal sonoro
/// </summary>
[RequireComponent(typeof(SELSAVIAGuiSlider))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Sound Channel Volume Slider")]
public class SELSAVIAGuiSliderSoundChannelVolume : MonoBehaviour {
	private SELSAVIAGuiSlider slider;
	
	/// <summary>
    /// Nombre del canal a controlar
    /// </summary>
	public string SoundChannelName;
	[HideInInspector]
	public float InitialValue;
	
	private void OnEnable () {
		slider=GetComponent<SELSAVIAGuiSlider>();
		slider.minValue=0;
		slider.maxValue=1;
		slider.currentValue=SELSAVIAAudio.Instance.GetChannel(SoundChannelName).currentValue;
		
		InitialValue=slider.currentValue;
		
	}
	
	private void Update(){
		if(SELSAVIAAudio.Instance.GetChannel(SoundChannelName).currentValue!=slider.currentValue){
			SELSAVIAAudio.Instance.GetChannel(SoundChannelName).currentValue=slider.currentValue;
			SELSAVIAAudio.Instance.SendVolumeChangedEvent();
		}
	}
	
	/// <summary>
	/// Makes the current slider value the new InitialValue, which otherwise keeps the value read at
	/// enable time.
	/// </summary>
	public void SaveValue(){
		InitialValue=slider.currentValue;
	}
}
