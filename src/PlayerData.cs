/*
 * Handles the player's death and respawn. Tagged collisions, water triggers and laser hits all
 * call loseLife, which only raises activateDead. The next Update unlocks an achievement and runs
 * Die, which turns off control and collision, plays the death effect, and then asks the Level to
 * restart after a delay. The public PrepareRespawn and FinishRespawn later clear the flags and
 * bring back control, the shadow and pausing.
 */
using UnityEngine;
using System.Collections;

public class PlayerData : MonoBehaviour {
	public GameObject hideOnDeath;
	public GameObject hideOnRespawn;
	public float restartLevelAfterDeadTime = 2.5f;
	public float respawnTimeAfterDead = 1.5f;
	public GameObject deadFX;
	public Transform deadFXSync;
	public GameObject shadowProjector;
	
	/// <summary>
	/// activateDead requests a death and dead marks that it has begun, so Update launches Die only
	/// once per life.
	/// </summary>
	private bool activateDead = false;
	private bool dead = false;
	
	private SphereCollider col;
	
	private GameObject deadExplossionObject;
	private PlayerControl controller;
	private Level level;
	private OrbitMouse camera;

	void Start () {
		level = (Level)FindObjectOfType (typeof(Level));
		dead = false;
		activateDead = false;
		controller = GetComponent<PlayerControl>();
		col = (SphereCollider)collider;
		// The death effect is created once, parented to the player at deadFXSync, and kept hidden
		// until Die shows it.
		deadExplossionObject = Instantiate(deadFX.gameObject, transform.position, transform.rotation) as GameObject;
		deadExplossionObject.transform.localScale = Vector3.one;
		deadExplossionObject.transform.parent = transform;
		deadExplossionObject.transform.position = deadFXSync.transform.position;
		deadExplossionObject.SetActiveRecursively(false);
		hideOnDeath.SetActiveRecursively(true);
		camera = (OrbitMouse) FindObjectOfType (typeof(OrbitMouse));
	}
	
	void Update() {
		// Once dead is set, Update does nothing until PrepareRespawn clears it.
		if (dead) return;
		if (activateDead && !dead) {
			GameAchievementManager.UnlockAchievement("Dead");
			StartCoroutine(Die());
		}
	}
	
	IEnumerator Die() {
		level.DisablePause();
		camera.Shake();
		controller.ClearDestiny();
		controller.enabled = false;
		dead = true;
		col.enabled = false;
		activateDead = true;
		hideOnDeath.SetActiveRecursively(false);
		deadExplossionObject.SetActiveRecursively(true);
		deadExplossionObject.transform.localScale = Vector3.one;
		deadExplossionObject.animation.Play ("dead");
		// The total delay before the restart is 0.2 plus respawnTimeAfterDead, 1.7 seconds with
		// the defaults.
		yield return new WaitForSeconds(.2f);
		LaunchRestart();
	}
	
	public void loseLife() {
		// Further hits before respawn are ignored.
		if (activateDead) return;
		activateDead = true;
	}

	/// <summary>
	/// Any laser hit costs a life, whatever the hit info.
	/// </summary>
	void LaserHit (LaserHitInfo info) {
		loseLife();
	}
	
	void LaunchRestart() {
		StartCoroutine(respawn());
	}
	
	IEnumerator respawn() {
		yield return new WaitForSeconds(respawnTimeAfterDead);
		level.RestartLevel();
	}
	
	public void PrepareRespawn() {
		dead = false;
		col.enabled =true;
		activateDead = false;
		controller.ClearNavigationPoints();
		deadExplossionObject.SetActiveRecursively(false);
		hideOnDeath.SetActiveRecursively(true);
		hideOnRespawn.SetActiveRecursively(false);
		shadowProjector.SetActive(false);
	}
	
	public void FinishRespawn() {
		level.EnablePause();
		controller.enabled = true;
		shadowProjector.SetActive(true);
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == null) return;
		Debug.Log ("Collision: "+collision.gameObject.tag);
		if (collision.gameObject.tag == "ColliderObject" || collision.gameObject.tag == "Dynamic Collider") {
			Debug.Log ("Collision: "+collision.gameObject.tag);
			loseLife ();
		}
	}
	
	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.tag == null) return;
		Debug.Log ("Trigger: "+collision.gameObject.tag);
		if (collision.gameObject.tag == "Water") {
			Debug.Log ("Trigger: "+collision.gameObject.tag);
			loseLife ();
		}		
	}

	void OnTriggerStay(Collider collision) {
		// The Stay handlers return early once a death is requested; the Enter handlers rely on
		// loseLife's own guard.
		if (activateDead) return;
		if (collision.gameObject.tag == null) return;
		Debug.Log ("Trigger: "+collision.gameObject.tag);
		if (collision.gameObject.tag == "Water") {
			Debug.Log ("Trigger: "+collision.gameObject.tag);
			loseLife ();
		}		
	}
	
	
	void OnCollisionStay(Collision collision) {
		if (activateDead) return;
		if (collision.gameObject.tag == null) return;
		Debug.Log ("Collision: "+collision.gameObject.tag);
		if (collision.gameObject.tag == "ColliderObject" || collision.gameObject.tag == "Dynamic Collider") {
			Debug.Log ("Collision: "+collision.gameObject.tag);
			loseLife ();
		}
	}

}
