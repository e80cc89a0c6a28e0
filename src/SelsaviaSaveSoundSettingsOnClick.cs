/*
 * On click, has the master slider and each listed channel slider save their values, then asks the
 * audio singleton to save the user values. A missing master slider or channel list is skipped.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Save Sound Settings On Click")]
public class SELSAVIASaveSoundSettingsOnClick : MonoBehaviour
{
	public SELSAVIAGuiSliderSoundMasterVolume masterVolumeSlider;	
	public SELSAVIAGuiSliderSoundChannelVolume[] channelVolumes;
	
	void OnGUIClick()
	{		
		if(masterVolumeSlider!=null)			
			masterVolumeSlider.SaveValue();
	
		if (channelVolumes!=null)
		{
			for (int i=0;i<channelVolumes.Length;i++)
			{										
				channelVolumes[i].SaveValue();
			}
		}
		
		SELSAVIAAudio.Instance.SaveUserValues();
	}
}
