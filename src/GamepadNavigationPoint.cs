using System;
using UnityEngine;

/// <summary>
/// Gamepad navigation node of a block: its links go to the neighbouring blocks that the stick can
/// move the player to.
/// </summary>
public class GamepadNavigationPoint : MonoBehaviour {
	public WorldBlock block;
	public GamepadNavigationLink[] links;
}

/// <summary>
/// A gamepad move from the Origin point's block to the Target point's block. A dynamic link
/// crosses a place that dynamic colliders can block.
/// </summary>
[Serializable]
public class GamepadNavigationLink
{
	public GamepadNavigationPoint Origin;
	public GamepadNavigationPoint Target;
	public bool Dynamic;

	/// <summary>
	/// Angle in degrees between direction and the move, taken flat on the origin block's side so
	/// that a height step between the blocks does not tilt it.
	/// </summary>
	public float AngleTo(Vector3 direction) {
		Vector3 up = Origin.block.transform.parent.up;
		Vector3 move = Target.block.transform.position - Origin.block.transform.position;
		move -= up * Vector3.Dot(move, up);
		return Vector3.Angle(move, direction);
	}

	/// <summary>
	/// True when no dynamic or player-avoiding collider lies between both blocks, half a unit above
	/// the origin block's side.
	/// </summary>
	public bool canReachEnd {
		get { return NavigationLink.IsClear(Origin.block.transform.position, Target.block.transform.position, Origin.block.transform.parent.up * 0.5f); }
	}
}
