/*
 * Works like sinusMover but shifts each axis's phase by its own time offset in seconds, so the
 * axes can move out of step, repeating the base's per-frame steps with those offsets.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Sinus Mover Advanced")]
public class sinusMoverAdvanced : sinusMover {
	public float xTimeOffset;
	public float yTimeOffset;
	public float zTimeOffset;
	
	private void Update () {
		
		if(level != null && level.IsPaused) return;
		
		timePassed += Time.deltaTime;
		
		// E.g., xSpeed 90 and xTimeOffset 1 start x at the offset plus the full amplitude.
		float x =  xPositionOffset + (Mathf.Sin(Mathf.Deg2Rad * xSpeed * (timePassed + xTimeOffset)) * xAmplitude);
		float y =  yPositionOffset + (Mathf.Sin(Mathf.Deg2Rad * ySpeed * (timePassed + yTimeOffset)) * yAmplitude);
		float z =  zPositionOffset + (Mathf.Sin(Mathf.Deg2Rad * zSpeed * (timePassed + zTimeOffset)) * zAmplitude);
		
		target.localPosition = originalPosition + new Vector3(x, y, z);
	}
	
}
