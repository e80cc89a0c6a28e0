/*
 * Moves a player or item that enters this trigger to the linked Destiny teleport, using a
 * three-state status so objects don't bounce back and forth. Entering or staying in an Idle
 * trigger starts the doTeleport coroutine, which turns on the effect, plays the sound, waits, then
 * calls TeleportObject on the destination. TeleportObject puts the target at the destination's
 * position and rotation and marks that destination Teleporting, so the arrival doesn't send the
 * object straight back. The destination returns to Idle only when a player or item leaves its
 * trigger, and RestoreAfterRestart stops any pending teleport and resets the state from
 * isActiveOnStart.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(WorldObject))]
[AddComponentMenu("Six Sides of the World/Gameplay/Advanced Teleport")]
public class AdvancedTeleport : MonoBehaviour {
	public enum TeleportColor {
		Blue = 0,
		DarkBlue = 1,
		DarkRed = 2,
		Green = 3,
		Magenta = 4,
		Orange = 5,
		Red = 6,
		White = 7,
		Yellow = 8,
        Monochrome = 9,
	}

	public enum TeleportStatus {
		Idle,
		Teleporting,
		Disabled
	}
	public TeleportColor FXColor;
	public bool canTeleportPlayer = true;
	public bool canTeleportItems = true;
	public bool isActiveOnStart = true;
	public AdvancedTeleport Destiny;
	public float XAngleCorrection = 0;
	public float YAngleCorrection = 0;
	public GameObject teleportEffect;
	public GameObject insideMarker;
	public AudioSource changeColorSound;
	
	/// <summary>
	/// Taken in Start as the first OrbitMouse in the scene, and used to re-aim the camera when a
	/// player arrives here.
	/// </summary>
	OrbitMouse sceneCamera;
	TeleportStatus tState;
	PlayMakerFSM teleportFsm;
		
	// Use this for initialization
	public void Start () {
		teleportFsm = GetComponent<PlayMakerFSM>();
		sceneCamera = (OrbitMouse)FindSceneObjectsOfType(typeof(OrbitMouse))[0];
		
		Init ();
	}

	public void RestoreAfterRestart() {
		if (teleportFsm == null) {
			teleportFsm = GetComponent<PlayMakerFSM>();
		}
		
		// Stopped by name because it was started by name; a teleport still waiting would otherwise
		// land after the reset.
		StopCoroutine("doTeleport");
		
		Init();

		teleportFsm.SendEvent("RESTARTLEVEL");
	}
	
	private void Init() {
		insideMarker.SetActiveRecursively(false);			
		if (isActiveOnStart) {
			State = TeleportStatus.Idle;	
		}else{
			State = TeleportStatus.Disabled;
		}		
		
	}
	
	
	void OnTriggerEnter(Collider other)	{
		if (State != TeleportStatus.Idle) return;
		if (!isActiveOnStart) return;
		StartCoroutine("doTeleport", other);	
	}
	
	void OnTriggerExit(Collider other) {
		insideMarker.SetActiveRecursively(false);	
		
		if (State != TeleportStatus.Teleporting) return;
		if (!other.CompareTag ("Player") && !other.CompareTag ("Item")) return;
		
		State = TeleportStatus.Idle;
	}
	
	
	void OnDrawGizmos() {
		if (Destiny!=null) Gizmos.DrawLine(transform.position, Destiny.transform.position);
	}
	
	IEnumerator doTeleport(Collider other) {
		if (Destiny == null) yield break;

		// Refused while the destination is busy, for example while an object that just arrived
		// there is still inside it.
		if (Destiny.State != TeleportStatus.Idle) yield break;
		if (other.CompareTag (String.Empty)) yield break;
		
		
		if ((other.CompareTag("Player") && canTeleportPlayer) ||
			canTeleportItems && other.CompareTag("Item"))
		{
			State = TeleportStatus.Teleporting;
			teleportEffect.active = true;
			audio.Play();

			// One frame plus 0.05 seconds lets the effect and sound start before the object moves.
			yield return null;
			
			yield return new WaitForSeconds(0.05f);
			            
	        Destiny.TeleportObject(other.transform);
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (State == TeleportStatus.Disabled) return;
		if (other.CompareTag (String.Empty)) return;

		if (State == TeleportStatus.Idle) {
			StartCoroutine("doTeleport", other);	
		}else{
			
			// While not Idle, a player or item staying inside keeps the state Teleporting, so the
			// pad stays locked until OnTriggerExit sets it back to Idle.
			if (other.CompareTag ("Player") || other.CompareTag("Item")) {
				State = TeleportStatus.Teleporting;
			}
			
		}
	}

	public void TeleportObject(Transform target) {
		teleportEffect.active = true;
		insideMarker.SetActiveRecursively(true);
		State = AdvancedTeleport.TeleportStatus.Teleporting;
		// The target takes this teleport's own pose; the angle corrections go only to the camera,
		// and only for players.
		target.transform.position = transform.position;
		target.transform.rotation = transform.rotation;

		if (target.CompareTag ("Player")) {
			target.GetComponent<PlayerControl>().ClearDestiny();
			sceneCamera.FindPlayer(XAngleCorrection, YAngleCorrection);
		}else{				
			// Any target not tagged Player must carry an Item component here.
			target.GetComponent<Item>().ClearNavigation();
		}
	}
	
	/// <summary>
	/// Writes the backing field directly rather than through the private State setter.
	/// </summary>
	public void Disable() {
		tState = TeleportStatus.Disabled;
	}
	
	public void Enable() {
		tState = TeleportStatus.Idle;
	}

	public int FXColorToInt {
		get {
			return (int)FXColor;
		}
	}
	
	public TeleportStatus State {
		get { return tState; }
		private set { tState = value; }		
	}
}
