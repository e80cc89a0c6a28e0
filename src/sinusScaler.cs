/*
 * Pulses target's scale by adding the same sine offset to all three axes of its starting scale
 * each frame, resetting time on disable and freezing while a Level is paused.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Sinus Scaler")]
public class sinusScaler : MonoBehaviour {
	public Transform target;
	
	public float initialOffset;
	public float SinusAmplitude;

	public float SinusSpeed;
	
	protected Vector3 originalSize;
	
	protected Level level;
	
	protected float timePassed;
	
	private void Start(){
		originalSize = target.localScale;
		level = FindObjectOfType(typeof(Level)) as Level;
		timePassed = 0;
	}
	
	private void OnDisable(){
		timePassed = 0;
	}
	
	private void Update () {
		
		if(level != null && level.IsPaused) return;
		
		timePassed += Time.deltaTime;
		
		// E.g., initialOffset 0 and amplitude 0.5 swing each axis between the start scale minus
		// and plus 0.5.
		float offset = initialOffset + (Mathf.Sin(Mathf.Deg2Rad * SinusSpeed * timePassed) * SinusAmplitude);
		
		target.localScale = originalSize + new Vector3(offset, offset, offset);
	}
	
}
