using UnityEngine;

/// <summary>
/// The map scene's controller: loads the level whose icon was clicked.
/// </summary>
public class MapController : MonoBehaviour {

	private bool isLoadingLevel = false;

	public bool IsLoadingLevel {
		get { return isLoadingLevel; }
	}

	/// <summary>
	/// Makes the level the current one, so the map selects it again on return, and loads its scene,
	/// named "world-level". Later requests are ignored, since the map is being left.
	/// </summary>
	public void RequestLoadLevel (int world, int level) {
		if (isLoadingLevel) {
			return;
		}
		isLoadingLevel = true;
		UserData.SetCurrentLevel(world, level);
		LevelManager.LoadLevel(world + "-" + level);
	}
}
