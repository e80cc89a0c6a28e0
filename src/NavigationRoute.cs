/*
 * An ordered list of 3D step positions with helpers to clone it, prepend steps, merge
 * near-duplicate neighbours, trim its start, test whether it ends with another route and sum its
 * length. Step equality uses a 0.25-unit tolerance.
 */
using UnityEngine;
using System.Collections.Generic;

public class NavigationRoute {
	public const float minPointDistance = 0.25f;
	private List<Vector3> navigationSteps;
	
	public NavigationRoute() {
		navigationSteps = new List<Vector3>();
	}
	
	public NavigationRoute Clone() {
		NavigationRoute newRoute = new NavigationRoute();
		for (int i = 0; i < navigationSteps.Count; i++) {
			newRoute.navigationSteps.Add(navigationSteps[i]);
		}
		
		return newRoute;
	}
	
	public void AddStep(Vector3 position) {
		navigationSteps.Add(position);
	}
	
	public void AddStepaAtStart(Vector3 position) {
		navigationSteps.Insert(0, position);
	}
	
	public List<Vector3> NavigationSteps {
		get { return navigationSteps; }
	}
	
	public void Clear() {
		navigationSteps.Clear ();
	}
	
	/// <summary>
	/// Keeps the first of each run of consecutive steps closer than minPointDistance.
	/// </summary>
	public void Simplify() {
		int i = 0;
		while (i < navigationSteps.Count - 1) {
			if (stepEquals(navigationSteps[i], navigationSteps[i + 1])) {
				navigationSteps.RemoveAt (i + 1);
			}
			else {
				i++;
			}
		}
	}
	
	/// <summary>
	/// Drops every step before the latest step that exactly equals the position of any given point.
	/// For example, in [a,b,c,d] with matches at b and c, the result is [c,d].
	/// </summary>
	public void Optimize(List<NavigationPoint> recheableByOrigin) {
		int index = 0;
		for (int j = 0; j < recheableByOrigin.Count; j++) {
			for (int i = 0; i < navigationSteps.Count; i++) {
				if (navigationSteps[i] == recheableByOrigin[j].pointTransform.position && i > index) {
					index = i;
				}
			}
		}
		if (index != 0) {
			navigationSteps.RemoveRange (0, index);
		}
	}
	
	/// <summary>
	/// Compares from the last step backward and ignores the first step of route, so true means this
	/// route ends with route's remaining steps within tolerance.
	/// </summary>
	public bool Contains(NavigationRoute route) {
		if (route.navigationSteps.Count > navigationSteps.Count) {
			return false;
		}
		
		bool contained = true;
		int i = route.navigationSteps.Count - 1;
		int j = navigationSteps.Count - 1;
		while (i >= 1 && contained) {
			if (!stepEquals(route.navigationSteps[i], navigationSteps[j])) {
				contained = false;
			}
			i--;
			j--;
		}
		return contained;
	}

	private bool stepEquals(Vector3 a, Vector3 b) {
		return Vector3.Distance(a, b) < minPointDistance ||
			a == b || 
				(Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y) && Mathf.Approximately (a.z, b.z));
	}
	
	/// <summary>
	/// 0 for routes of zero or one step.
	/// </summary>
	public float Length {
		get {
			float length = 0;
			for (int i = 0; i < navigationSteps.Count - 1; i++) {
				length += Vector3.Distance (navigationSteps[i], navigationSteps[i + 1]);
			}
			return length;
		}
	}
}
