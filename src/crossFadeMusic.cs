using UnityEngine;

/// <summary>
/// Plays one music rack at a time and crossfades to another when asked.
/// </summary>
public class crossFadeMusic : SELSAVIAAudioVolumeControl {
	
	public int initialMusic;
	public float crossfadeDuration;
	
	private int currentMusic ;
	private int targetMusic;
	
	
	private float crossTime;
 	
 	
 	
 	// Use this for initialization
	void Start () {
		currentMusic = initialMusic;
		targetMusic = currentMusic;
		crossTime  =  0;
		// Starting volume is channel volume times master volume times the rack's own initial
		// volume.
		Racks[currentMusic].source.volume = SELSAVIAAudio.Instance.GetChannel(Racks[currentMusic].audioChannel).currentValue*SELSAVIAAudio.Instance.MasterChannelVolume*Racks[currentMusic].InitialVolume;
	}
	
	public void Play(){
		Racks[currentMusic].source.Play();
	}
	
	public void Pause(){
		Racks[currentMusic].source.Pause();
	}
	
	public bool isPlaying {
		get{return Racks[currentMusic].source.isPlaying;}
	}
	
	// Update is called once per frame
	void Update () {
		
		// No fade is running while current and target are the same.
		if(currentMusic == targetMusic){
			return;
		}
		
		crossTime += Time.deltaTime;
		
		// Fade progress from 0 to 1; with a 2 second duration, 0.5 seconds in it is 0.25.
		float progress = crossTime/crossfadeDuration;
		
		if(progress>1){
			progress=1;
		}

		// Both volumes use the target rack's channel value, so the two racks are expected to share
		// a channel.
		float channelVol = SELSAVIAAudio.Instance.GetChannel(Racks[targetMusic].audioChannel).currentValue;
		float targetVol = Racks[targetMusic].InitialVolume*channelVol*SELSAVIAAudio.Instance.MasterChannelVolume;
		float initialVol = Racks[currentMusic].InitialVolume*channelVol*SELSAVIAAudio.Instance.MasterChannelVolume;
		
		// SmoothStep eases the fade at both ends instead of changing linearly.
		float volume = Mathf.SmoothStep(initialVol,0,progress);
		Racks[currentMusic].source.volume = volume;
		
		volume = Mathf.SmoothStep(0,targetVol,progress);
		Racks[targetMusic].source.volume = volume;
		
		// Only after the full duration is the old source stopped and the target made current, so a
		// new CrossFade during a fade stops the old target and keeps fading from the current rack.
		if(crossTime>crossfadeDuration){
			Racks[currentMusic].source.Stop();
			currentMusic=targetMusic;
			crossTime=0;
		}
 		
	}
	
	/// <summary>
	/// Restarts the fade timer and starts the target at zero volume so Update can raise it; asking
	/// for the current music does nothing.
	/// </summary>
	public void CrossFade(int targetMusic){
		
		if(currentMusic == targetMusic){
			return;
		}
		
		if(this.targetMusic != currentMusic && this.targetMusic != targetMusic){
			Racks[this.targetMusic].source.Stop();
		}
		this.targetMusic = targetMusic;
		crossTime = 0;
		
		Racks[targetMusic].source.volume = 0;
		Racks[targetMusic].source.Play();
	}
	
	/// <summary>
	/// Stops the current rack, and the target one too while a fade is running, and then goes back
	/// to the initial music at full volume.
	/// </summary>
	public void ResetAfterRestart(){
		if(crossTime!=0){
			Racks[targetMusic].source.Stop();
			Racks[targetMusic].source.volume=0;
		}
		Racks[currentMusic].source.Stop();
		Racks[currentMusic].source.volume=0;
		
		
		targetMusic = initialMusic;
		crossTime  =  0;

		currentMusic = targetMusic;
		Racks[currentMusic].source.Play();
		Racks[currentMusic].source.volume = SELSAVIAAudio.Instance.GetChannel(Racks[currentMusic].audioChannel).currentValue*SELSAVIAAudio.Instance.MasterChannelVolume*Racks[currentMusic].InitialVolume;
	}
	
}
