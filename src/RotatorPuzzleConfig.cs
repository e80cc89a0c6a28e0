/*
 * Spins target without end by XSpeed, YSpeed and ZSpeed degrees per second about its local axes,
 * scaled by game speed and stopped while a Level is paused.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Rotator Puzzle config")]
public class RotatorPuzzleConfig : MonoBehaviour {
	private Level level;
	public Transform target;
	public float XSpeed;
	public float YSpeed;
	public float ZSpeed;
	
	// Use this for initialization
	void Start () {
		level = FindObjectOfType(typeof(Level)) as Level;
	}
	
	// Update is called once per frame
	void Update () {
		if(level != null && level.IsPaused) return;
		
		// E.g., YSpeed 90 at game speed 2 turns target 180 degrees per second.
		float cadenceFactor = Time.deltaTime * PuzzleConfig.GameSpeed;
		Quaternion q = Quaternion.Euler(XSpeed * cadenceFactor, YSpeed  * cadenceFactor, ZSpeed  * cadenceFactor);
		target.localRotation *= q;
	}
}
