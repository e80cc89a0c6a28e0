/*
 * While enabled, applies channel volumes to a set of audio sources. On enable, each rack records
 * its source's volume as a baseline, scales it and turns off doppler; on disable, each source gets
 * its baseline back.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/Audio/Audio Volumen Control")]
public class SELSAVIAAudioVolumeControl : MonoBehaviour 
{
	public SELSAVIAAudioVolumeRack[] Racks;
	

	void OnEnable()
	{
		Init();
	}
	
	void OnDisable()
	{
		Restore();
	}
	
	
	void Init(){

	
		if(Racks != null)
		{
			for (int i = 0; i < Racks.Length; i++)
			{
				Racks[i].InitVolume();
				Racks[i].UpdateVolume();
				Racks[i].source.dopplerLevel = 0;
			}
		}
	}
	
	void Restore()
	{
		for (int i = 0; i < Racks.Length; i++)
		{
			Racks[i].Restore();
		}
	}


	/// <summary>
	/// Called by name from SendVolumeChangedEvent.
	/// </summary>
	void OnSoundVolumeChanged()
	{
		if(Racks != null)
		{
			for (int i = 0; i < Racks.Length; i++)
			{
				Racks[i].UpdateVolume();
			}
		}
	}	
}
