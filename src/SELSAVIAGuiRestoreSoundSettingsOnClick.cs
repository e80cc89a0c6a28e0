/*
 * On click, puts the master volume and each listed channel back to its slider's InitialValue, both
 * in the audio singleton and on the slider.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Restore Sound Settings On Click")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
public class SELSAVIAGuiRestoreSoundSettingsOnClick : MonoBehaviour
{
	public SELSAVIAGuiSliderSoundMasterVolume masterVolumeSlider;	
	public SELSAVIAGuiSliderSoundChannelVolume[] channelVolumeSliders;
	
	void OnGUIClick()
	{		
		if(masterVolumeSlider!=null)
		{
			SELSAVIAAudio.Instance.MasterChannelVolume = masterVolumeSlider.InitialValue;
			masterVolumeSlider.GetComponent<SELSAVIAGuiSlider>().currentValue = masterVolumeSlider.InitialValue;
		}
		
		if (channelVolumeSliders!=null)
		{
			for (int i=0;i<channelVolumeSliders.Length;i++)
			{								
				// The channel is looked up by the slider's channel name, and both the channel and
				// the slider get the same initial value.
				SELSAVIAAudio.Instance.GetChannel(channelVolumeSliders[i].SoundChannelName).currentValue = channelVolumeSliders[i].InitialValue;
				channelVolumeSliders[i].GetComponent<SELSAVIAGuiSlider>().currentValue = channelVolumeSliders[i].InitialValue;
			}
		}
		
		// Sent once, after every channel has been reset.
		SELSAVIAAudio.Instance.SendVolumeChangedEvent();
	}
}
