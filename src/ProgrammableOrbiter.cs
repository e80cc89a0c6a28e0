/*
 * Moves target around this object on a circle in the local XZ plane, driven by an angle in degrees
 * that Update advances according to the chosen behavior. Static eases the angle toward targetAngle
 * and stops there, Rotative spins without end, PingPong bounces between the min and max angles,
 * and Fixed never changes it. A nonzero stepAngle splits the motion into steps of exactly that
 * many degrees, each followed by a pause of stepTime scaled seconds. Each frame that moves ends in
 * UpdatePosition, which places target, can turn it toward the center, and sets the two indicators
 * beside it.
 */
using UnityEngine;

public class ProgrammableOrbiter : MonoBehaviour {
	public float radius, angle, targetAngle;
	public Transform target;
	public float rotationSpeed;
	public OrbitBehavior behavior;
	public float minPingPongAngle;
	public float maxPingPongAngle;
	public float stepAngle;
	public float stepTime;
	public bool  forceLookAtCenter;
	
	public Transform Indicator1;
	public Transform indicator2;
	public float IndicatorSeparation;
	
	public AudioSource startSearchSound;
	
	private Transform thisTransform;
	private float offset;
	/// <summary>
	/// True while PingPong is heading toward minPingPongAngle.
	/// </summary>
	private bool reversing;
	/// <summary>
	/// Degrees covered so far in the current step.
	/// </summary>
	private float stepOffset;
	private bool stopped;
	/// <summary>
	/// Scaled seconds spent in the current step pause.
	/// </summary>
	private float stopTime;
	
	private Level level;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
		
		// The Level may be missing, in which case Update skips the init and pause checks.
		level = FindObjectOfType(typeof(Level)) as Level;
		UpdatePosition();
	}

	/// <summary>
	/// Clears stepping and direction state without moving target; the search sound plays only for a
	/// static orbiter that still has distance to cover.
	/// </summary>
	public void ResetStateVariables(){
		reversing = false;
        stepOffset = 0f;
        stopped = false;
        stopTime = 0;
        offset = 0f;

        if(behavior == OrbitBehavior.Static && targetAngle != angle && startSearchSound != null){
            startSearchSound.Play();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // With a Level present the orbiter waits until it is initialized and not paused; without
        // one it always runs.
        if (level != null)
        {
            if (!level.isInit) return;
            if (level.IsPaused) return;
        }

        // During a step pause time builds up at game speed; once it reaches stepTime the pause
        // ends and a new step starts from zero in this same frame.
        if(stopped){
            stopTime += Time.deltaTime * PuzzleConfig.GameSpeed;
            if(stopTime >= stepTime){
                stopped = false;
                stopTime = 0;
                stepOffset = 0;
            }
            else return;
        }

		// A static orbiter that has reached its target does nothing this frame, not even
		// repositioning.
		if(targetAngle == angle && behavior == OrbitBehavior.Static) return;
		
		// Degrees to move this frame; e.g., rotationSpeed 30, a 0.02 s frame and game speed 1 give
		// 0.6.
		float offset = Time.deltaTime * rotationSpeed * PuzzleConfig.GameSpeed;

		// Clamp the last move of a step so exactly stepAngle is covered. Example: stepAngle 90,
		// stepOffset 85, move 10 becomes 5 (-10 becomes -5) and the rest begins.
		if(stepAngle != 0 && behavior != OrbitBehavior.Static){
			float absoluteDifference = Mathf.Abs(offset);
			if(stepOffset + absoluteDifference >= stepAngle){
				offset = Mathf.Sign(offset) * (stepAngle - stepOffset);
				stopped = true;
                stopTime = 0;
			}else{
				stepOffset += absoluteDifference;
			}
		}
		
		switch(behavior){
		case OrbitBehavior.Fixed:
			break;
		// Moves toward targetAngle from either side and snaps on overshoot; e.g., angle 10, target
		// 0, move 4 gives 6, 2, then 0 instead of -2.
		case OrbitBehavior.Static:
			if(angle > targetAngle){
				angle -= offset;
				if(angle < targetAngle)
					angle = targetAngle;
			}else if(angle < targetAngle){
				angle += offset;
				if(angle > targetAngle)
					angle = targetAngle;
			}
			break;
		case OrbitBehavior.Rotative:
			angle += offset;
			break;
		// Clamps at each bound and flips direction; e.g., max 45, angle 44, move 3 gives 45 and
		// starts reversing.
		case OrbitBehavior.PingPong:
			if(!reversing){
				angle += offset;
				if(angle > maxPingPongAngle){
					angle = maxPingPongAngle;
					reversing = true;
				}
			}else{
				angle -= offset;
				if(angle < minPingPongAngle){
					angle = minPingPongAngle;
					reversing = false;
				}
			}
			
			break;
		}
		
		
		
		
		
		UpdatePosition();
	}
	
	
	/// <summary>
	/// Angle 0 places target at (0, 0, radius) and angle 90 at (radius, 0, 0).
	/// </summary>
	public void UpdatePosition(){
		float localCoordsX = Mathf.Sin(Mathf.Deg2Rad*angle) * radius;
		float localCoordsZ = Mathf.Cos(Mathf.Deg2Rad*angle) * radius;
		target.localPosition = new Vector3(localCoordsX, 0, localCoordsZ);
		
		// Points target's forward at this object's position, with this object's up as the up hint.
		if(forceLookAtCenter){
			if(thisTransform == null) thisTransform = transform;
			target.LookAt(thisTransform.position, transform.up);
		}
		
		// UpdatePosition can run from the state manager's Start before this Start.
		if(thisTransform == null) thisTransform = transform;
		if(Indicator1 != null){
			// Indicators sit on the orbit beside target, rotated by plus and minus
			// IndicatorSeparation degrees about this transform's position and up axis.
			Vector3 separationIndicator = thisTransform.position + Quaternion.AngleAxis(IndicatorSeparation, thisTransform.up) * (target.position - thisTransform.position);
			Indicator1.position = separationIndicator;
			Indicator1.LookAt(thisTransform.position);
		}
		
		if(indicator2 != null){
			Vector3 separationIndicator = thisTransform.position + Quaternion.AngleAxis(-IndicatorSeparation, thisTransform.up) * (target.position - thisTransform.position);
			indicator2.position = separationIndicator;
			indicator2.LookAt(thisTransform.position);
		}
	}
	
	/// <summary>
	/// Unlike ResetStateVariables this keeps the angle, plays no sound and redraws the current
	/// position at once.
	/// </summary>
	public void RestoreAfterRestart(){
		offset = 0;
		stepOffset = 0;
		reversing = false;
		stopped = false;
		stopTime = 0;
		UpdatePosition();
	}
	
	/// <summary>
	/// Fixed leaves the angle alone, though step pauses still run when stepAngle is nonzero.
	/// </summary>
	public enum OrbitBehavior{
		Static, Rotative, PingPong, Fixed
	}
}
