/*
 * Plays one of several audio sources, picked at random or by index, and remembers it so StopSound
 * stops only that last one.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Sound/Sound Randomizer")]
public class soundRandomizer : MonoBehaviour {
	public AudioSource[] sources;

	private AudioSource currentSound;
		
	
	public void PlaySound(){
		PlaySound(Random.Range(0,sources.Length));
	}
	
	public void PlaySound(int SoundIndex){
		currentSound = sources[SoundIndex];
		sources[SoundIndex].Play();
	}
	
	public void StopSound(){
		if(currentSound!=null){
			if(currentSound.isPlaying){
				currentSound.Stop();
			}
		}
	}
}
