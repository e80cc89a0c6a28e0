using UnityEngine;
using System.Collections;

/// <summary>
/// The level exit for one objective. It stays hidden until its goal opens it; once opened, the
/// player entering its trigger completes the objective and ends the level.
/// </summary>
public class wormhole : MonoBehaviour {

	public int objetiveNumber = 1;
	public bool opened = false;
	// Seconds that Open takes to grow the wormhole from nothing to its scene scale.
	public float openTime = 1f;

	private Level level;
	private Transform trans;
	private Vector3 openScale;
	private bool opening = false;

	private void Start () {
		level = (Level) FindObjectOfType(typeof(Level));
		trans = transform;
		openScale = trans.localScale;
		RestoreCheckpoint();
	}

	/// <summary>
	/// Grows the wormhole to its scene scale over openTime; it counts as opened only at the end.
	/// Goal runs this on its own object, so a checkpoint restore stops it through the opening flag.
	/// </summary>
	public IEnumerator Open () {
		if (opened) {
			yield break;
		}
		opening = true;
		float time = 0;
		while (time < openTime) {
			if (!opening) {
				yield break;
			}
			time += Time.deltaTime;
			trans.localScale = openScale * Mathf.Clamp01(time / openTime);
			yield return null;
		}
		if (!opening) {
			yield break;
		}
		opening = false;
		opened = true;
		trans.localScale = openScale;
	}

	/// <summary>
	/// Shows the wormhole as the opened flag says, with no animation, and stops an opening under way.
	/// </summary>
	public void RestoreCheckpoint () {
		opening = false;
		trans.localScale = opened ? openScale : Vector3.zero;
	}

	private void OnTriggerEnter (Collider other) {
		// A closed wormhole, or one entered while the level is paused or already ending, does nothing.
		if (other.tag == "Player" && opened && !level.IsPaused) {
			UserData.CompleteObjetive(level.WorldNumber, level.LevelNumber, objetiveNumber, true);
			level.FinishLevel();
		}
	}
}
