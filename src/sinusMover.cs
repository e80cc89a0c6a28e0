/*
 * Moves target around its starting local position with a separate sine on each axis: offset plus
 * amplitude times the sine of speed degrees per second times elapsed time. Time resets on disable
 * and a paused Level freezes it; sinusMoverAdvanced builds on the protected fields.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Sinus Mover")]
public class sinusMover : MonoBehaviour {
	public Transform target;
	
	public float xPositionOffset;
	public float xAmplitude;
	public float xSpeed;
	
	public float yPositionOffset;
	public float yAmplitude;
	public float ySpeed;
	
	public float zPositionOffset;
	public float zAmplitude;
	public float zSpeed;
	
	protected Vector3 originalPosition;
	
	protected Level level;
	
	protected float timePassed;
	
	private void Start(){
		originalPosition = target.localPosition;
		level = FindObjectOfType(typeof(Level)) as Level;
		timePassed = 0;
	}
	
	private void OnDisable(){
		timePassed = 0;
	}
	
	private void Update () {
		
		if(level != null && level.IsPaused) return;
		
		timePassed += Time.deltaTime;
		
		// E.g., xSpeed 90 and xAmplitude 2 after 1 s give x equal to the offset plus 2.
		float x =  xPositionOffset + (Mathf.Sin(Mathf.Deg2Rad * xSpeed * timePassed) * xAmplitude);
		float y =  yPositionOffset + (Mathf.Sin(Mathf.Deg2Rad * ySpeed * timePassed) * yAmplitude);
		float z =  zPositionOffset + (Mathf.Sin(Mathf.Deg2Rad * zSpeed * timePassed) * zAmplitude);
		
		target.localPosition = originalPosition + new Vector3(x, y, z);
	}
	
}
