/*
 * Offers two calls for the intro: one loads level 1-1 and one plays the sound.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	public AudioSource sound;

	private void Start () {

	}

	private void Update () {
	
	}

	public void EndIntro(){
		LevelManager.LoadLevel("1-1");
	}

	public void PlayExplosion(){
		sound.Play();
	}

}
