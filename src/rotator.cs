/*
 * Spins target without end by XSpeed, YSpeed and ZSpeed degrees per second about its local axes,
 * in plain frame time without game speed, stopping while a Level is paused.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Rotator")]
public class rotator : MonoBehaviour {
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
		
		target.localRotation *= Quaternion.Euler(XSpeed * Time.deltaTime, YSpeed * Time.deltaTime, ZSpeed * Time.deltaTime);
	}
}
