/*
 * Scales one AudioSource's volume by its channel's value and the master volume, relative to the
 * volume recorded by InitVolume, which must run first.
 */
using UnityEngine;

[System.Serializable]
public class SELSAVIAAudioVolumeRack
{
	
	//Sets the AudioSource to affect
	public AudioSource source;
	
    public float InitialVolume
    {
        get {return initialVolume;}
    }
	
	//Sets the audio channel
	public string audioChannel;
	
	float initialVolume;	
	
	public void InitVolume(){
		initialVolume = source.volume;
	}
	
	public void Restore(){
		source.volume = initialVolume;
	}
	
	public void UpdateVolume(){

		// Throws if audioChannel names no channel, because GetChannel then returns null.
		float channelVolume = SELSAVIAAudio.Instance.GetChannel(audioChannel).currentValue;

		// Example: a recorded 0.8 with channel 0.5 and master 1 gives 0.4.
		source.volume = initialVolume * channelVolume * SELSAVIAAudio.Instance.MasterChannelVolume;
	}
}
