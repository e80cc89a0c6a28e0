/*
 * Breaks a monolith once enough laser hits land in a single frame; LaserHit raises a count that
 * Update reads and clears every frame. Below four hits, as many vibrating copies are shown as the
 * count, a hit sound plays when the count rises, and a vibrating sound runs while any hit lands.
 * At four or more, a coroutine plays the last hit sound and waits destroyTime. It then shows the
 * particles, hides the model, moves HideObject onto the monolith and turns off both colliders.
 */
using UnityEngine;
using System.Collections;

public class Monolyth : MonoBehaviour {

	public Transform explosionPosition;
	
	public GameObject explosionObject;
	
	GameObject fxObj;

	public GameObject hideonDie;

	int currentHits;
	
	/// <summary>
	/// Being private and not serialized, this stays four for every instance.
	/// </summary>
	int meltingHits = 4; 
	
	bool destroyed;
	
	public Collider laserCollider;
	public Collider dynamicCollider;

	public Transform[] vibratingMonolyths;

	public AudioSource[] hitSounds;
	public AudioSource vibratingSound;

	public float destroyTime;

	public Transform HideObject;

	public GameObject destroyParticles;
	
	// Use this for initialization
	void Start () {
		fxObj = Instantiate(explosionObject, explosionPosition.position, explosionPosition.rotation) as GameObject;
		if(vibratingMonolyths != null) {
			for(int i = 0; i < vibratingMonolyths.Length; i ++) {
				vibratingMonolyths[i].gameObject.active = false;
			}
		}	
		destroyParticles.SetActiveRecursively(false);
		previousHits = 0;
		// HideObject waits far away, at 100000 on each axis, until destruction moves it to the
		// monolith's position.
		HideObject.position = new Vector3(1e5f, 1e5f, 1e5f);
	}

	bool destroying;
	int previousHits;
	
	// Update is called once per frame
	void Update () {
		if(destroyed || destroying) {
			return;
		}
		// The count is cleared every frame, so 4 or more hits must arrive in one frame to start
		// destruction.
		if(currentHits >= meltingHits) {
			StartCoroutine(destroy());
		}	
		else {
			if(vibratingMonolyths != null) {
				for(int i = 0; i < currentHits && i < vibratingMonolyths.Length; i++) {
					vibratingMonolyths[i].gameObject.active = true;
				}
				for(int i = currentHits; i < vibratingMonolyths.Length; i++) {
					vibratingMonolyths[i].gameObject.active = false;
				}
			}
			// The sound index is the count minus one, so going from 1 to 3 hits plays
			// hitSounds[2]. When the array has fewer entries than the count, no sound plays.
			if(currentHits > 0 && previousHits < currentHits && hitSounds != null && hitSounds.Length >= currentHits) {
				hitSounds[currentHits-1].Play();
			}
			if(vibratingSound != null) {
				if(currentHits > 0 && !vibratingSound.isPlaying) {
					vibratingSound.Play();
				}
				else if(currentHits == 0) {
					vibratingSound.Stop();
				}
			}

			previousHits = currentHits;
		}		
		currentHits = 0;
	}

	IEnumerator destroy() {
		if(hitSounds != null && hitSounds.Length > 0) {
			hitSounds[hitSounds.Length-1].Play();
		}
		// Set before the wait so that Update stops handling hits during the delay; destroyed
		// follows once the delay ends.
		destroying = true;
		yield return new WaitForSeconds(destroyTime);
		destroyed = true;
		
		destroyParticles.SetActiveRecursively(true);
		hideonDie.SetActiveRecursively(false);
		if(vibratingSound != null) {
			vibratingSound.Stop();
		}

		HideObject.position = transform.position;

		if(laserCollider != null) {
			laserCollider.enabled = false;
		}
		if(dynamicCollider != null){
			dynamicCollider.enabled = false;
		}
	}
		
	void LaserHit(LaserHitInfo info) {
		currentHits ++;
	}
}
