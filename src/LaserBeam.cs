/*
 * Casts a laser ray each frame from the beam's transform along its forward axis, up to BeamLength,
 * and draws the line renderer to the hit point or to full length. Player and Laser Reactor
 * colliders that are hit receive a LaserHit message carrying a LaserHitInfo. On a hit, it shows
 * impact particles and places the light just in front of the surface; when the hit point moves, it
 * also shows a trail and turns the particles along the motion. With no hit, idle particles sit at
 * the end of the beam. Init must run before UpdateBeam, because it caches the transforms and
 * objects that UpdateBeam uses.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour {

	public LineRenderer Beam;
	public Transform BeamLight;
	public Transform BeamParticles;
	public Transform ParticleTrail;
	public Transform IdleParticles;

	private Transform beamTransform;
	private Transform lightTransform;
	private Transform particleTransform;
	private Transform idleParticleTransform;
	private GameObject particleObject;
	private GameObject trailObject;
	private GameObject idleParticleObject;

	public float BeamLength = 500;
	public float LightOffset = 0.15f;

	private Vector3 lastHitPoint;

	private Level level;

	private const string AVOID_PLAYER_LAYER = "Avoid Player";
	private const string TRIGGER_LAYER = "TriggerLayer";
	private const string DESTINATION_CLICKABLE_LAYER = "ClickableObject";
	private const string SEASON_EVENT_LAYER = "SEASON EVENT";

	private void Start () {
		level = (Level) FindObjectOfType(typeof(Level));
		Init();
	}

	private void Update () {
		UpdateBeam();
	}

	public void Init(){
		beamTransform = Beam.transform;

		lightTransform = BeamLight.transform;
		particleTransform = BeamParticles.transform;
		idleParticleTransform = IdleParticles.transform;
		
		particleObject = BeamParticles.gameObject;
		BeamLight.gameObject.active = true;
		
		trailObject = ParticleTrail.gameObject;
		idleParticleObject = idleParticleTransform.gameObject;
		
		lastHitPoint = Vector3.zero;
	}

	public void UpdateBeam () {
				
		Vector3 hitPoint;
		
		RaycastHit rayHit;
		int avoidPlayerMask = (1 << LayerMask.NameToLayer(AVOID_PLAYER_LAYER));
		int triggerMask = (1 << LayerMask.NameToLayer(TRIGGER_LAYER));
		int destinationMask = (1 << LayerMask.NameToLayer(DESTINATION_CLICKABLE_LAYER));
		int seasonMask = (1 << LayerMask.NameToLayer(SEASON_EVENT_LAYER));
		avoidPlayerMask = avoidPlayerMask | triggerMask | destinationMask | seasonMask;
		// Inverting the mask makes the ray hit every layer except the four named ones.
		avoidPlayerMask = ~avoidPlayerMask;
		bool isHit = Physics.Raycast (beamTransform.position, beamTransform.forward, out rayHit, BeamLength, avoidPlayerMask);

		if (isHit) {
			hitPoint = rayHit.point;
			if(rayHit.collider.CompareTag("Player") || rayHit.collider.CompareTag("Laser Reactor")){
				// send laser hit message
				rayHit.collider.gameObject.SendMessage ("LaserHit", new LaserHitInfo(beamTransform.forward, rayHit.point));
			}
		} else {
			hitPoint = beamTransform.position + beamTransform.forward * BeamLength;
		}

		// The world hit point is converted into the beam's local space for the line's end point.
		Beam.SetPosition(1, beamTransform.InverseTransformPoint(hitPoint));

		if (isHit) {

			particleObject.SetActiveRecursively(true);
			idleParticleObject.SetActiveRecursively(false);

			
			lightTransform.position = hitPoint - beamTransform.forward * LightOffset;
			particleTransform.position = hitPoint - beamTransform.forward * 0.02f;
			
			if(lastHitPoint != rayHit.point && !trailObject.active){
				trailObject.active = true;
			}else if(lastHitPoint == rayHit.point){
				trailObject.active = false;
			}
			
			if(rayHit.point != lastHitPoint){
				// Points the particles from the previous hit point toward the new one, with the
				// surface normal as up.
				Quaternion rotation = Quaternion.LookRotation(rayHit.point-lastHitPoint, rayHit.normal);
				particleTransform.rotation = rotation;
				lastHitPoint = rayHit.point;
			}
		} else {
			lightTransform.position = hitPoint;
			particleObject.SetActiveRecursively(false);
			idleParticleObject.SetActiveRecursively(true);
			idleParticleTransform.position = hitPoint;
		}
	}
}

/// <summary>
/// Data sent with the LaserHit message: the beam direction and the world point where the beam
/// struck.
/// </summary>
public struct LaserHitInfo{
	public Vector3 laserDirection;
	public Vector3 worldPoint;
	
	public LaserHitInfo(Vector3 dir, Vector3 point){
		this.laserDirection = dir;
		this.worldPoint = point;
	}
}
