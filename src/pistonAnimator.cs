/*
 * Bobs target up and down on a sine wave around its starting local position and activates the
 * steam particles each time the cosine of the phase crosses from negative to nonnegative, which is
 * the lowest point when yAmplitude is positive.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Piston animator")]
public class pistonAnimator : MonoBehaviour {
	public Transform target;
	
	public float yPositionOffset;
	public float yAmplitude;
	public float ySpeed;
	public float yTimeOffset;
	
	protected Vector3 originalPosition;
	
	protected Level level;
	
	protected float timePassed;
	
	public GameObject steamParticles;
	
	private float last;
	
	private void Start(){
		originalPosition = target.localPosition;
		steamParticles.SetActiveRecursively(false);
		level = FindObjectOfType(typeof(Level)) as Level;
		timePassed = 0;
	}
	
	private void OnDisable(){
		timePassed = 0;
	}
	
	private void Update () {
		
		if(level != null && level.IsPaused) return;
		
		timePassed += Time.deltaTime;
		
		// ySpeed is degrees of phase per second; e.g., 360 gives one full stroke per second.
		float y = Mathf.Sin(Mathf.Deg2Rad * ySpeed * (timePassed + yTimeOffset));
		
		float ypos =  yPositionOffset + (y * yAmplitude);
		
		target.localPosition = originalPosition + new Vector3(0, ypos, 0);
		
		float val = Mathf.Cos(Mathf.Deg2Rad * ySpeed * (timePassed + yTimeOffset));
		
		if(last < 0 && val >= 0){
			steamParticles.SetActiveRecursively(true);
		}
		last = val;
	}
	
}
