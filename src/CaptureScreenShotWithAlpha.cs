/*
 * Declares a behaviour with no members whose only effect is to require a Camera on its GameObject.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class CaptureScreenShotWithAlpha : MonoBehaviour {
}
