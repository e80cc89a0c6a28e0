using UnityEngine;

/// <summary>
/// iTween FSM type.
/// </summary>
public enum iTweenFSMType
{
	all,
	move,
	rotate,
	scale,
	shake,
	position,
	value,
	look
}
