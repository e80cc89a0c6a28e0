/*
 * Asks the scene's first crossFadeMusic to fade to targetMusic whenever the player enters this
 * trigger.
 */
using UnityEngine;

public class CrossFadeMusicTrigger : MonoBehaviour {
	public int targetMusic;
	private crossFadeMusic control;
	
	void Start () {
		control = (crossFadeMusic)FindObjectOfType(typeof(crossFadeMusic));
	}

	void Update () {
		
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			control.CrossFade(targetMusic);
		}
	}

}
