using UnityEngine;

/// <summary>
/// A pump with a level marker and the waters it fills. After changeTargetLevel the marker level
/// and each water's vertical scale move toward their targets; lights follow the marker level.
/// </summary>
public class WaterPump : MonoBehaviour {

	// Each water's height is its local y scale; targetWaterScale holds one target per water.
	public Transform[] waters = new Transform[0];
	public float[] targetWaterScale = new float[0];
	public float markerLevel;
	public float targetMarkerLevel;
	// Marker level units and water scale units moved per second.
	public float markerSpeed = 1f;
	public float waterSpeed = 1f;

	private bool changing = false;

	public float CurrentLightLevel {
		get { return markerLevel; }
	}

	/// <summary>
	/// Starts moving toward the targets; they may still be written after this call in the same
	/// frame, since the movement happens in Update.
	/// </summary>
	public void changeTargetLevel () {
		changing = true;
	}

	void Update () {
		if (!changing) {
			return;
		}
		markerLevel = Mathf.MoveTowards(markerLevel, targetMarkerLevel, markerSpeed * Time.deltaTime);
		bool reached = markerLevel == targetMarkerLevel;
		for (int i = 0; i < waters.Length && i < targetWaterScale.Length; i++) {
			Vector3 scale = waters[i].localScale;
			scale.y = Mathf.MoveTowards(scale.y, targetWaterScale[i], waterSpeed * Time.deltaTime);
			waters[i].localScale = scale;
			reached = reached && scale.y == targetWaterScale[i];
		}
		changing = !reached;
	}

	/// <summary>
	/// Jumps the marker level and the waters to their targets at once, stopping any movement.
	/// </summary>
	public void RestoreAfterRestart () {
		changing = false;
		markerLevel = targetMarkerLevel;
		for (int i = 0; i < waters.Length && i < targetWaterScale.Length; i++) {
			Vector3 scale = waters[i].localScale;
			scale.y = targetWaterScale[i];
			waters[i].localScale = scale;
		}
	}
}
