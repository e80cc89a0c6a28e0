using UnityEngine;

/// <summary>
/// The scene's navigation graph holder. It builds the navigation cache and marks the cycling points
/// once every object of the scene exists, before any route is asked for.
/// </summary>
public class NavigationLayer : MonoBehaviour {

	public NavigationData navigationData = new NavigationData();

	void Start () {
		navigationData.BuildSystemNavigationCache();

		// The route search prunes points that are not on a cycle, so every point must know first.
		NavigationPoint[] points = (NavigationPoint[]) FindObjectsOfType(typeof(NavigationPoint));
		for (int i = 0; i < points.Length; i++) {
			points[i].CheckNavigationCycles();
		}
	}
}
