/*
 * Holds the audio configuration as a ScriptableObject loaded from Resources and exposes it as a
 * singleton created on first use. On that first access, the user's master volume, sound quality,
 * speaker mode and per-channel volumes are read from PlayerPrefs, with the asset's defaults as
 * fallbacks. SaveUserValues writes them back under the same keys. Volume controls in the scene
 * read channel and master values from here, and SendVolumeChangedEvent tells them to apply the
 * values again.
 */
using UnityEngine;
using System;

[Serializable]
public class SELSAVIAAudio : ScriptableObject
{
	public enum AudioQuality{
		Low,
		Medium,
		High,
	};

	AudioSpeakerMode speakerMode;

	public AudioSpeakerMode defaultSpeakerMode;

	AudioQuality soundQuality;
	public AudioQuality defaultSoundQuality = AudioQuality.Medium;
	public SELSAVIAAudioChannel[] Channels;


	//MasterVolome
	[NonSerialized]
	public float MasterChannelVolume;
	public float defaultMasterChannelVolume = 1;


	static SELSAVIAAudio instance;
	public static SELSAVIAAudio Instance
	{
		get 
		{
			if (instance == null)
			{
				// Needs an asset named SELSAVIAAudioConfiguration in a Resources folder; without
				// it, LoadUserValues is called on null and throws.
				instance = (SELSAVIAAudio)Resources.Load("SELSAVIAAudioConfiguration");
				instance.LoadUserValues();
			}
			
			return instance;
		}
	}
	
	void LoadUserValues(){
		// The master volume is read back from "SELSAVIAAudio_Master", as SaveUserValues writes it.
		MasterChannelVolume = PlayerPrefs.GetFloat("SELSAVIAAudio_Master", defaultMasterChannelVolume);
		// Quality and speaker mode are stored as enum names, and a stored name that doesn't parse
		// makes Enum.Parse throw. Assigning through SoundQuality also sets the output sample rate.
		SoundQuality = (AudioQuality)Enum.Parse(typeof(AudioQuality), PlayerPrefs.GetString("SELSAVIAAudio_Quality", Enum.GetName(typeof(AudioQuality), defaultSoundQuality)));
		speakerMode = (AudioSpeakerMode)Enum.Parse(typeof(AudioSpeakerMode), PlayerPrefs.GetString("SELSAVIAAudio_SpeakerMode", Enum.GetName(typeof(AudioSpeakerMode), defaultSpeakerMode)));
		
		if(Channels == null) return;
		for (int i = 0; i < Channels.Length; i++)
		{
			// Channel keys are built from channelName, so two channels with the same name share
			// one stored value.
			Channels[i].currentValue = PlayerPrefs.GetFloat("SELSAVIAAudio_Channel_" + Channels[i].channelName, Channels[i].defaultValue);
		}
		
	}
	
	public void SaveUserValues()
	{
		PlayerPrefs.SetFloat("SELSAVIAAudio_Master", MasterChannelVolume);
		PlayerPrefs.SetString("SELSAVIAAudio_Quality", Enum.GetName(typeof(AudioQuality), soundQuality));
		PlayerPrefs.SetString("SELSAVIAAudio_SpeakerMode", Enum.GetName(typeof(AudioSpeakerMode), speakerMode));

		if(Channels == null) return;
		for (int i = 0; i < Channels.Length; i++)
		{
			PlayerPrefs.SetFloat("SELSAVIAAudio_Channel_" + Channels[i].channelName, Channels[i].currentValue);
		}
		
		PlayerPrefs.Save();
	}
	
	public void SendVolumeChangedEvent()
	{
		SELSAVIAAudioVolumeControl[] racks = (SELSAVIAAudioVolumeControl[])FindSceneObjectsOfType(typeof(SELSAVIAAudioVolumeControl));
		if(racks != null)
		{
			for (int i = 0; i < racks.Length; i++)
			{
				// Invoke reaches the private OnSoundVolumeChanged by its name, so that method name
				// must match this string exactly.
				racks[i].Invoke("OnSoundVolumeChanged",0);
			}
		}
			
	}




	public AudioQuality SoundQuality
	{
		get {return soundQuality;}
		set 
		{
			soundQuality = value;
			switch (soundQuality)
			{
			case AudioQuality.Low:
				AudioSettings.outputSampleRate = 22050;
				break;
			case AudioQuality.Medium:
				AudioSettings.outputSampleRate = 44100;
				break;
			case AudioQuality.High:
				AudioSettings.outputSampleRate = 96000;
				break;
			}
		}
	}

	
	
	
	/// <summary>
	/// Returns null for an unknown name or when no channels are set, so callers that read
	/// currentValue straight away need a matching channel.
	/// </summary>
	public SELSAVIAAudioChannel GetChannel(string channelName){
		if (Channels == null) return null;
		
		int index = GetChannelIndex(channelName);
		
		if (index == -1) return null;
		
		return Channels[index];
	}
	
	/// <summary>
	/// Returns the index of the first channel with that name, or -1 if there is none; Channels must
	/// not be null here.
	/// </summary>
	public int GetChannelIndex(string channelName){
		
		int res = -1;
		bool found = false;
		int i = 0;
		
		while (i < Channels.Length && !found) {
			if (Channels[i].channelName == channelName) {
				found = true;
				res = i;
			} else {
				i++;
			}
		}
		
		return res;
	}
}
