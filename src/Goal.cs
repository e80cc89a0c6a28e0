/*
 * Runs a level goal. When a Player-tagged collider first enters the trigger, it starts sparks and
 * sound. After that, each unpaused Update shrinks the goal until its size drops below
 * reductionLimit, then opens the linked wormhole, disables the collider and moves the goal 10000
 * units along its up axis. Start must run first, because it caches the Level, the particle system
 * and the starting position that the other methods use. RestoreCheckpoint puts the goal back into
 * its untouched or finished state, depending on reached.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Gameplay/Goal")]
public class Goal : MonoBehaviour {

	private Level level;
		
	[HideInInspector]
	public bool reached = false;
	private bool animationFinished = false;
	public wormhole hole;
	public float reductionSpeed;
	public float reductionLimit;

	// Goal sounds
	public AudioSource goalAudio;

	// sparks
	public GameObject sparks;
	public GameObject completedHalo;	//set an object to be a halo if completed on the editor


	// private variables
	private ParticleSystem particles;
	private Transform trans;
	private float size = 1f;
	private Vector3 initialPosition;

	private void Start () {
		sparks.SetActiveRecursively(false);

		particles = sparks.particleSystem;
		trans = transform;

		level = (Level) FindObjectOfType(typeof(Level));

		completedHalo.SetActiveRecursively(UserData.IsObjetiveCompleted (level.WorldNumber, level.LevelNumber, hole.objetiveNumber));


		initialPosition = trans.position;
	}

	private void Update () {

		if (level.IsPaused) {
			return;
		}

		if (reached && !animationFinished) {
			// Size shrinks linearly. For example, with reductionSpeed 2 and reductionLimit 0.1,
			// size falls from 1 to just under 0.1 after a little more than 0.45 s.
			size -= reductionSpeed*Time.deltaTime;
			trans.localScale = new Vector3 (size, size, size);
			if (size < reductionLimit) {
				animationFinished = true;
				StartCoroutine(hole.Open());
				collider.enabled = false;
				trans.position = initialPosition + 10000*trans.up;
				// The sparks are placed back at the starting position, so they stay where the goal
				// stood.
				sparks.transform.position = initialPosition;
			}
		}
	}

	private void OnTriggerEnter (Collider other) {

		// Player reached goal
		if (other.tag == "Player" && !reached) {
			sparks.SetActiveRecursively(true);
			particles.Stop();
			particles.Clear();
			particles.time = 0;
			particles.Play();
			reached = true;
			
			goalAudio.Play();
		}
		
	}

	/// <summary>
	/// Resets the goal to match the reached flag, with no animation; reached goals are placed 10000
	/// units up, as after the animation.
	/// </summary>
	public void RestoreCheckpoint(){
		if (!reached) {
			size = 1f;
			trans.localScale = new Vector3 (size, size, size);
			collider.enabled = true;
			trans.position = initialPosition;
			animationFinished = false;
		} else {
			size = reductionLimit;
			trans.localScale = new Vector3 (size, size, size);
			collider.enabled = false;
			trans.position = initialPosition + 10000*trans.up;
			animationFinished = true;
		}
		sparks.transform.position = initialPosition;
		particles.Stop();
		particles.Clear();
		sparks.SetActiveRecursively(false);
	}
}
