using UnityEngine;

/// <summary>
/// Put on a collider in the clickable-object layer: a click on it sends the player to worldObject.
/// </summary>
public class NavigationClickableObject : MonoBehaviour {
	public WorldObject worldObject;
}
