/*
 * Hides this object by zeroing its scale and deactivates the particles at start, then after
 * animationDelay seconds plays the attached Animation once, stopping any other clip.
 */
using UnityEngine;

public class lavaBurst : MonoBehaviour {
	public GameObject particles;
	public float animationDelay;
	
	private float elapssedTime;
	private bool animationFired;
	// Use this for initialization
	void Start () {
		transform.localScale = Vector3.zero;
		DisableParticles();
	}
	
	// Update is called once per frame
	void Update () {
		// Fires only once per component lifetime.
		if(animationFired) return;
		
		elapssedTime += Time.deltaTime;
		
		if(elapssedTime > animationDelay){
			animation.Play(PlayMode.StopAll);
			animationFired = true;
		}
		
		
	}
	
	private void EnableParticles(){
		particles.SetActiveRecursively(true);
	}
	
	private void DisableParticles(){
		particles.SetActiveRecursively(false);
	}
}
