using UnityEngine;

/// <summary>
/// Loads the next scene after unity is setup.
/// Also sets other usefull parameters.
/// it should be at the firt scene always.
/// </summary>
public class GameSetup : MonoBehaviour 
{
	public string NextScene;
	public bool showMouse;
	private bool done;

	// Use this for initialization
	void Start ()
	{
		Screen.showCursor = showMouse;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(done)
		{
			return;
		}
		
		Screen.showCursor = showMouse;
		// Speaker mode follows what the audio driver reports.
		AudioSettings.speakerMode = AudioSettings.driverCaps;
		SELSAVIAAudio.Instance.SoundQuality = SELSAVIAAudio.Instance.defaultSoundQuality;
		// The done flag keeps the load from being requested again on the frames before the scene
		// switches.
		Application.LoadLevel(NextScene);
		done = true;
	}
}
