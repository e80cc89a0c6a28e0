using System;
using UnityEngine;

/// <summary>
/// An edge from a navigation point to Target. Origin and Destination are the world positions of
/// both ends. A dynamic link crosses a place that dynamic colliders can block.
/// </summary>
[Serializable]
public class NavigationLink
{
	private const string DYNAMIC_COLLIDER_LAYER = "Dynamic Colliders";
	private const string AVOID_PLAYER_LAYER = "Avoid Player";

	public NavigationPoint Target;
	public bool Dynamic;
	public Vector3 Origin;
	public Vector3 Destination;

	public float Length {
		get { return Vector3.Distance(Origin, Destination); }
	}

	/// <summary>
	/// True when no dynamic or player-avoiding collider lies on the line between both ends, lifted
	/// half a unit off the surface as the gizmo draws it.
	/// </summary>
	public bool canReachEnd {
		get { return IsClear(Origin, Destination, Target.transform.up * 0.5f); }
	}

	/// <summary>
	/// True when no dynamic or player-avoiding collider lies on the line from start to end, both
	/// lifted by lift.
	/// </summary>
	public static bool IsClear(Vector3 start, Vector3 end, Vector3 lift) {
		int layerMask = (1 << LayerMask.NameToLayer(DYNAMIC_COLLIDER_LAYER)) | (1 << LayerMask.NameToLayer(AVOID_PLAYER_LAYER));
		RaycastHit hit;
		return !Physics.Raycast(start + lift, end - start, out hit, Vector3.Distance(start, end), layerMask);
	}
}
