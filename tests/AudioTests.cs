/*
 * Checks the audio layer through its effects: volume controls that scale AudioSources by saved
 * channel and master values, user settings kept across simulated runs, the music crossfade driven
 * by direct calls or a trigger, and the sound randomizer. NewRun clears the private static
 * singleton by reflection, so the next Instance access builds a fresh object that reads
 * PlayerPrefs again. Tests that write PlayerPrefs delete them and call NewRun at the end, so later
 * tests start from defaults. Source and Rack build the sources and the Music-channel racks the
 * components are given.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Audio settings (SELSAVIAAudio with its configuration), the volume controls, the music crossfade and the sound randomizer.
public class AudioTests : GameTest
{
	// A new run of the game: the audio settings load again with the saved user values.
	static SELSAVIAAudio NewRun()
	{
		// Clearing the static field makes Instance construct again, which is how each test models
		// a restart; without it, values from an earlier test would stay in memory.
		typeof(SELSAVIAAudio).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return SELSAVIAAudio.Instance;
	}

	/// <summary>
	/// A bare AudioSource whose starting volume is the baseline that the controls scale and later
	/// give back.
	/// </summary>
	static AudioSource Source(float volume)
	{
		AudioSource source = new GameObject("sound").AddComponent<AudioSource>();
		source.volume = volume;
		return source;
	}

	/// <summary>
	/// Every rack here belongs to the Music channel, so the saved SELSAVIAAudio_Channel_Music value
	/// applies to it.
	/// </summary>
	static SELSAVIAAudioVolumeRack Rack(AudioSource source)
	{
		return new SELSAVIAAudioVolumeRack { source = source, audioChannel = "Music" };
	}

	[Fact]
	public void VolumeControlsPlayAtBaselineTimesChannelTimesMasterAndGiveItBackWhenDisabled()
	{
		// Written before NewRun so the fresh instance reads them: Music channel at 0.5, quality
		// High.
		PlayerPrefs.SetFloat("SELSAVIAAudio_Channel_Music", 0.5f);
		PlayerPrefs.SetString("SELSAVIAAudio_Quality", "High");
		SELSAVIAAudio audio = NewRun();
		AudioSource music = Source(0.8f);
		GameObject control = Make("music", typeof(SELSAVIAAudioVolumeControl));
		control.GetComponent<SELSAVIAAudioVolumeControl>().Racks = new[] { Rack(music) };
		control.SetActive(true);

		// Baseline 0.8 times channel 0.5 times master 1 gives 0.4; the test also expects doppler
		// off and High quality to have set a 96000 output rate.
		Assert.Equal(0.4f, music.volume);
		Assert.Equal(0f, music.dopplerLevel);
		Assert.Equal(96000, AudioSettings.outputSampleRate);
		// With master at 0.5, the volume becomes 0.8 × 0.5 × 0.5 = 0.2, applied once the event is
		// sent and a frame has run.
		audio.MasterChannelVolume = 0.5f;
		audio.SendVolumeChangedEvent();
		Frames(1);
		Assert.Equal(0.2f, music.volume);
		control.SetActive(false);
		Assert.Equal(0.8f, music.volume);
		// Clearing the prefs and rebuilding leaves the singleton at defaults for the next test.
		PlayerPrefs.DeleteAll();
		NewRun();
	}

	[Fact]
	public void SavedUserValuesComeBackOnTheNextRun()
	{
		SELSAVIAAudio audio = NewRun();
		audio.MasterChannelVolume = 0.3f;
		audio.GetChannel("Effects").currentValue = 0.6f;
		audio.SoundQuality = SELSAVIAAudio.AudioQuality.Low;
		audio.SaveUserValues();
		// The live values are overwritten after saving, so the 0.3 and 0.6 read back below can
		// only come from the saved prefs; likewise the 44100 rate is expected to be replaced by
		// Low quality's 22050.
		audio.MasterChannelVolume = audio.GetChannel("Effects").currentValue = 1f;
		AudioSettings.outputSampleRate = 44100;

		audio = NewRun();

		Assert.Equal(0.3f, audio.MasterChannelVolume);
		Assert.Equal(0.6f, audio.GetChannel("Effects").currentValue);
		Assert.Equal(22050, AudioSettings.outputSampleRate);
		Assert.Equal("Stereo", PlayerPrefs.GetString("SELSAVIAAudio_SpeakerMode"));
		PlayerPrefs.DeleteAll();
		NewRun();
	}

	[Fact]
	public void ThePlayerEnteringTheTriggerCrossfadesTheMusic()
	{
		NewRun();
		AudioSource first = Source(0.8f), second = Source(0.6f);
		crossFadeMusic music = Make("music", typeof(crossFadeMusic)).GetComponent<crossFadeMusic>();
		music.Racks = new[] { Rack(first), Rack(second) };
		music.crossfadeDuration = 1f;
		GameObject trigger = Make("cave", typeof(BoxCollider), typeof(CrossFadeMusicTrigger));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.GetComponent<CrossFadeMusicTrigger>().targetMusic = 1;
		trigger.transform.position = new Vector3(5f, 0f, 0f);
		GameObject player = Make("player", typeof(BoxCollider));
		player.tag = "Player";
		foreach (GameObject go in new[] { music.gameObject, trigger, player })
			go.SetActive(true);
		// One frame lets the components start before playback begins.
		Frames(1);
		music.Play();

		// Moving the player into the box starts a fade to index 1, the trigger's targetMusic.
		player.transform.position = trigger.transform.position;
		// 15 frames into the 1 s fade both tracks play, each between silence and its baseline;
		// after 20 more the first has stopped and the second is back at its full 0.6.
		Frames(15);
		Assert.True(first.isPlaying && second.isPlaying);
		Assert.InRange(first.volume, 0.1f, 0.7f);
		Assert.InRange(second.volume, 0.1f, 0.5f);
		Frames(20);
		Assert.False(first.isPlaying);
		Assert.Equal(0.6f, second.volume, 5);
		// Pause followed by Play resumes the current track, not the first one.
		music.Pause();
		Assert.False(music.isPlaying);
		music.Play();
		Assert.True(second.isPlaying);
		// A restart returns to index 0 at its baseline 0.8 and stops the other track.
		music.ResetAfterRestart();
		Assert.True(first.isPlaying && !second.isPlaying);
		Assert.Equal(0.8f, first.volume, 5);
	}

	[Fact]
	public void OnlyTheLastAskedMusicPlaysAfterAFadeAndOnlyTheInitialOneAfterARestart()
	{
		NewRun();
		AudioSource theme = Source(0.8f), caves = Source(0.6f), storm = Source(0.5f);
		crossFadeMusic music = Make("music", typeof(crossFadeMusic)).GetComponent<crossFadeMusic>();
		music.Racks = new[] { Rack(theme), Rack(caves), Rack(storm) };
		music.crossfadeDuration = 1f;
		music.gameObject.SetActive(true);
		Frames(1);
		music.Play();

		// A second CrossFade issued mid-fade replaces the first, so after 40 frames only storm
		// plays; a restart in mid-fade again leaves only theme playing.
		music.CrossFade(1);
		Frames(10);
		music.CrossFade(2);
		Frames(40);
		Assert.Equal(new[] { false, false, true }, new[] { theme.isPlaying, caves.isPlaying, storm.isPlaying });
		music.CrossFade(1);
		Frames(10);
		music.ResetAfterRestart();
		Assert.Equal(new[] { true, false, false }, new[] { theme.isPlaying, caves.isPlaying, storm.isPlaying });
	}

	[Fact]
	public void TheRandomizerPlaysOneOfItsSoundsAndStopsTheLastPlayed()
	{
		AudioSource[] sounds = { Source(1f), Source(1f), Source(1f) };
		soundRandomizer steps = Make("steps", typeof(soundRandomizer)).GetComponent<soundRandomizer>();
		steps.sources = sounds;
		steps.gameObject.SetActive(true);

		// With three sources the assertion shows that exactly one plays, whichever one the
		// randomizer picks.
		steps.PlaySound();
		Assert.Single(sounds, s => s.isPlaying);
		steps.StopSound();
		Assert.DoesNotContain(sounds, s => s.isPlaying);
	}
}
