// Stand-in for UnityEngine's AudioSettings and AudioSpeakerMode (not the real engine): the settings only hold
// the values set on them; nothing is heard.
namespace UnityEngine
{
	public enum AudioSpeakerMode
	{
		Raw = 0,
		Mono = 1,
		Stereo = 2,
		Quad = 3,
		Surround = 4,
		Mode5point1 = 5,
		Mode7point1 = 6,
		Prologic = 7,
	}

	public sealed class AudioSettings
	{
		static int sampleRate = 44100;
		static AudioSpeakerMode mode = AudioSpeakerMode.Stereo;

		public static int outputSampleRate { get { return sampleRate; } set { sampleRate = value; } }

		public static AudioSpeakerMode speakerMode { get { return mode; } set { mode = value; } }

		/// <summary>The speaker mode of the (imaginary) sound driver: stereo.</summary>
		public static AudioSpeakerMode driverCaps { get { return AudioSpeakerMode.Stereo; } }

		/// <summary>Stand-in-only: back to 44100 Hz, stereo.</summary>
		internal static void ResetState() {
			sampleRate = 44100;
			mode = AudioSpeakerMode.Stereo;
		}
	}
}
