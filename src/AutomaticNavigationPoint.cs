/*
 * Holds one automatic move: a destination, a movement speed and an autorotate flag.
 */
using UnityEngine;

public class AutomaticNavigationPoint
{
    public Vector3 destination;
    public float movementSpeed;
    public bool autorotate;
}
