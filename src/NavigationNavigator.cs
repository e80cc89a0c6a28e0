/*
 * Moves this object along a NavigationRoute across a world side, at a fixed speed and optionally
 * after turning in place toward the path. Navigate stores the given route, keeps a rounded-corner
 * copy from SmoothRoute and sets the destination to its last step. Update then either rotates
 * toward the path or walks step by step, carrying leftover distance across steps within a frame.
 * FindRoute asks the scene's NavigationLayer for a route and discards it when the previous route
 * already contains it. StopNavigation clears the route, and the next Update then reports the
 * object as not moving.
 */
using UnityEngine;
using System.ComponentModel;

[AddComponentMenu("Six Sides of the World/Navigation/Navigator")]
public class NavigationNavigator : MonoBehaviour {
	/// <summary>
	/// When set, Navigate puts the navigator into the rotating phase, and walking starts only once
	/// the facing has converged.
	/// </summary>
	[Description("Indica si va a rotar y reorientarse hacia el camino al inicio de la búsqueda")]
	public bool rotateAtStart = false;
	private bool isRotating = false;
	private bool isMoving = false;
	/// <summary>
	/// Index of the route step currently being walked toward.
	/// </summary>
	private int navigationStep;
	private NavigationRoute route;
	/// <summary>
	/// The route as passed to Navigate, before smoothing; route holds the smoothed copy.
	/// </summary>
	private NavigationRoute bareRoute;
	private Transform objTransform;
	private Transform worldSideTransform;
	/// <summary>
	/// Walking continues while the position differs from this exact point, the route's last step.
	/// </summary>
	private Vector3 destiny;
	private Level level;
	public NavigationLayer navigation;
	private PlayerControl player;
	/// <summary>
	/// Maximum turn in degrees per second during the start rotation.
	/// </summary>
	public float rotationOffsetPerSec = 720;
	public float speed = 3.2f;	
	public float smoothRadius = 0.25f;
	/// <summary>
	/// Number of extra points placed along each rounded corner.
	/// </summary>
	public int smoothSteps = 4;
	
	// Use this for initialization
	void Start () {
		player = (PlayerControl)FindObjectOfType(typeof(PlayerControl));
		level = (Level)FindObjectOfType(typeof(Level));
		navigation = (NavigationLayer)FindObjectOfType(typeof(NavigationLayer));
		isRotating = false;
		isMoving = false;
		objTransform = transform;
		destiny = objTransform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (level == null) {
			return;
		}
		if (level.IsPaused) {
			return;
		}
		if (isRotating) {
			bool cancel = false;
			if (route == null) {
				return;
			}
			Quaternion qNavigation1;
			if (route.NavigationSteps.Count == 0) {
				Vector3 v = (destiny - objTransform.position);
				v.Normalize ();
				qNavigation1 = Quaternion.LookRotation(v, worldSideTransform.up);
			}
			else {
				// Aims at step 1, not step 0, because step 0 is the start point the character
				// already stands on; a one-step route aims at its only step.
				Vector3 v = route.NavigationSteps[Mathf.Min(1, route.NavigationSteps.Count - 1)] - objTransform.position;
				v.Normalize();
				// The first target coincides with the current position, so no facing can be
				// computed and the navigation is abandoned.
				if (v.Equals(Vector3.zero)) {
					cancel = true;
					Debug.Log("Zero rotation");
					qNavigation1 = Quaternion.identity;
				}
				else {
					qNavigation1 = Quaternion.LookRotation(v, worldSideTransform.up);
				}
			}
			if (cancel) {
				isRotating = false;
				route = null;
				destiny = objTransform.position;
				isMoving = false;
				player.ForceHideMovementCursor();
			}
			else {
				Quaternion qNavigation2 = Quaternion.RotateTowards (objTransform.localRotation, qNavigation1, rotationOffsetPerSec * Time.deltaTime);			
				objTransform.localRotation = qNavigation2;
				// Within 2.5° the rotation snaps to the target and the rotating phase ends.
				if (Mathf.Abs(Quaternion.Angle(qNavigation1, qNavigation2)) < 2.5f)
				{
					objTransform.localRotation = qNavigation1;
					isRotating = false;		
				}
			}
		}
		else {
			if (objTransform.position != destiny && route != null) {
				isMoving = true;
				if (navigationStep < route.NavigationSteps.Count && !isRotating)
				{
					// Distance budget for this frame. For example, a speed of 3.2 and a deltaTime
					// of 0.1 give 0.32 units.
					float distancePending = speed * Time.deltaTime;
					Vector3 startPosition = objTransform.position;
					Vector3 endPosition = Vector3.MoveTowards (startPosition, route.NavigationSteps [navigationStep], distancePending);
					Quaternion rotation = objTransform.localRotation;
					
					float movedDistance = Vector3.Distance (endPosition, startPosition);
					bool isOutOfBounds = false;
					// A move shorter than the budget means the step was reached with distance left
					// over. For example, with a step 0.2 away and a budget of 0.32, the move is
					// 0.2 and 0.12 carries on to the next step.
					if (Mathf.Abs (movedDistance - distancePending) > 0.0001f && distancePending > 0) {
						isOutOfBounds = movedDistance < distancePending;
					}
				
					// Stops at the last step, so any leftover distance there is dropped and the
					// object ends exactly on it. A step reached with no leftover is only advanced
					// past on the next frame.
					while (isOutOfBounds && navigationStep != route.NavigationSteps.Count - 1 && distancePending > 0) {
						endPosition = route.NavigationSteps [navigationStep];
						float traveledDistance = Vector3.Distance (startPosition, endPosition);
						distancePending -= traveledDistance;
						navigationStep++;
						if (traveledDistance > 0) {
							// The facing changes only when a step is passed, and it takes the
							// direction of the segment just completed; zero-length segments keep
							// the previous facing.
							rotation = Quaternion.LookRotation (endPosition - startPosition, worldSideTransform.up);
						}
						startPosition = endPosition;
						endPosition = Vector3.MoveTowards (startPosition, route.NavigationSteps [navigationStep], distancePending);					
						movedDistance = Vector3.Distance (endPosition, startPosition);
						if (Mathf.Abs (movedDistance - distancePending) > 0.0001f && distancePending > 0) {
							isOutOfBounds = movedDistance < distancePending;
						} else {
							isOutOfBounds = false;
						}
					}
					objTransform.position = endPosition;
					objTransform.localRotation = rotation;
				}
			}
			else {
				isMoving = false;
			}
		}
	}	
	
	/// <summary>
	/// Returns null both when no route exists and when previousRoute already ends with the found
	/// route; contained tells the two apart.
	/// </summary>
	public NavigationRoute FindRoute(Vector3 position, WorldBlock origin, WorldBlock destination, NavigationRoute previousRoute, out bool contained) {
		NavigationRoute r = navigation.navigationData.FindRoute(position, origin, destination);
		contained = false;
		if (r != null && previousRoute != null) {
			contained = previousRoute.Contains (r);
		}
		if (contained) {
			r = null;
		}
		
		return r;
	}
	
	/// <summary>
	/// Rounds each interior corner by replacing it with an entry point and an exit point
	/// smoothRadius along each leg, plus smoothSteps points on an arc between them. Routes of two
	/// steps or fewer, and a radius of 0 or less, return the input unchanged; otherwise a clone is
	/// edited and the input is left alone.
	/// </summary>
	private NavigationRoute SmoothRoute(NavigationRoute r) {
		if (r == null) {
			return r;
		}
		if (r.NavigationSteps.Count <= 2) {
			return r;
		}
		if (smoothRadius <= 0) {
			return r;
		}
		
		NavigationRoute smoothedRoute = r.Clone ();
		for (int i = 1; i < smoothedRoute.NavigationSteps.Count - 1; i++) {
			float distancePrev = Vector3.Distance(smoothedRoute.NavigationSteps[i - 1], smoothedRoute.NavigationSteps[i]);
			float distancePost = Vector3.Distance(smoothedRoute.NavigationSteps[i], smoothedRoute.NavigationSteps[i + 1]);
			float angle = Vector3.Angle(smoothedRoute.NavigationSteps[i] - smoothedRoute.NavigationSteps[i - 1], smoothedRoute.NavigationSteps[i] - smoothedRoute.NavigationSteps[i + 1]);
			// Vector3.Angle gives 0 to 180: near 180 the corner is a straight line and near 0 the
			// path doubles back, and neither is rounded.
			bool isU180 = angle > 179.5 && angle < 180.5 || angle > -0.5 && angle < 0.5;
			if (distancePrev > smoothRadius && distancePost > smoothRadius && !isU180) {
				Vector3 initialSmooth = Vector3.MoveTowards (smoothedRoute.NavigationSteps [i], smoothedRoute.NavigationSteps [i - 1], smoothRadius);
				Vector3 finalSmooth = Vector3.MoveTowards (smoothedRoute.NavigationSteps[i], smoothedRoute.NavigationSteps[i + 1], smoothRadius);
				// Sum of the two unit legs, pointing along the corner's bisector.
				Vector3 angularRadiusStart = (smoothedRoute.NavigationSteps[i - 1] - smoothedRoute.NavigationSteps[i]).normalized + (smoothedRoute.NavigationSteps[i + 1] - smoothedRoute.NavigationSteps[i]).normalized;
				float angularRadiusAngle = Vector3.Angle(initialSmooth - smoothedRoute.NavigationSteps[i], angularRadiusStart);
				// Places the arc centre on the bisector where the perpendiculars to both legs at
				// the entry and exit points meet, so the arc is tangent to both legs. For a 90°
				// corner the angle is 45° and the centre lies r·√2 ≈ 1.41r from the corner.
				float angularRadiusLength = smoothRadius / Mathf.Cos(angularRadiusAngle * Mathf.Deg2Rad);
				angularRadiusStart = angularRadiusStart.normalized * angularRadiusLength;
				Vector3 angularMid = smoothedRoute.NavigationSteps[i] + angularRadiusStart;
				smoothedRoute.NavigationSteps.Insert(i, initialSmooth);
				smoothedRoute.NavigationSteps.Insert(i + 2, finalSmooth);
				// After these three edits the list reads entry, exit, next, and i then moves to
				// the exit. The next corner therefore measures its previous leg from this exit
				// point.
				smoothedRoute.NavigationSteps.RemoveAt(i + 1);
				i++;
				if (smoothSteps > 0) {
					Vector3 dirI = initialSmooth - angularMid;
					Vector3 dirF = finalSmooth - angularMid;
					float angle2 = Vector3.Angle(dirI, dirF);
					// Spreads the points evenly inside the arc. For example, a 90° arc with 4
					// steps gives points at 18°, 36°, 54° and 72°.
					float angleInc = angle2 / (smoothSteps + 1);
					for (int j = 1; j <= smoothSteps; j++) {
						Vector3 vj = angularMid + Vector3.RotateTowards(dirI, dirF, j * Mathf.Deg2Rad * angleInc, smoothRadius);
						smoothedRoute.NavigationSteps.Insert(i, vj);
						i++;
					}
				}
			}
		}
		
		return smoothedRoute;
	}
	
	/// <summary>
	/// r must be non-null with at least one step, because its last step becomes the destination.
	/// </summary>
	public void Navigate(NavigationRoute r, Transform worldSideTransform) {
		bareRoute = r;
		route = SmoothRoute (r);
		
		this.worldSideTransform = worldSideTransform;
		destiny = route.NavigationSteps [route.NavigationSteps.Count - 1];
		if (rotateAtStart) {
			isRotating = true;		
		}
		navigationStep = 0;
	}
	
	public NavigationRoute CurrentBareRoute {
		get {
			return bareRoute;
		}
	}
	
	public NavigationRoute CurrentRoute {
		get {
			return route;
		}
	}
	
	public void StopNavigation() {
		isRotating = false;
		route = null;
		bareRoute = null;
		destiny = objTransform.position;
	}
	
	public bool IsRotating {
		get {
			return isRotating;
		}
	}
	
	public bool IsMoving {
		get {
			return isMoving;
		}
	}
}
