/*
 * A node of the navigation graph that links to neighbouring points, with a recursive route search
 * and a cycle check over those links. findRoute runs a depth-first search toward any of the
 * destination points, orders branches by straight-line distance to the goal and prunes branches
 * longer than the best route found so far. CheckNavigationCycles marks points that lie on a loop,
 * and the search uses that mark to decide when a point can be excluded from later branches. A
 * point disabled through PointEnabled is never entered by the search.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[AddComponentMenu("Six Sides of the World/Navigation/Navigation Point")]
public class NavigationPoint : MonoBehaviour {
	
	public CubeWorld World;
	public string WorldSide;
	public int row;
	public int column;
	
	/// <summary>
	/// Counts every recursive findRoute call across all points and is never reset here.
	/// </summary>
	public static int NavigationCycles = 0;
	
	/// <summary>
	/// Set by CheckNavigationCycles and read by findRoute and the gizmo colours.
	/// </summary>
	[HideInInspector]
	public bool isCycling = false;
	public NavigationLink[] links;
	public NavigationPoint[] linkedPoints;
	public Transform pointTransform;
	
	private bool pointEnabled = true;
	
	public bool PointEnabled {
		get {
			return pointEnabled;
		}
		set {
			pointEnabled = value;
		}
	}
	
	/// <summary>
	/// Gray marks a disabled point, red a point on a cycle and blue any other. Links drawn between
	/// two cycling points are magenta or red, and other links are yellow or blue, with the first
	/// colour of each pair used for dynamic links.
	/// </summary>
	void OnDrawGizmos() {
		if (!pointEnabled) {
			Gizmos.color = Color.gray;
		} else {
			if (isCycling) {
				Gizmos.color = Color.red;
			}
			else {
				Gizmos.color = Color.blue;
			}
		}
		Gizmos.DrawSphere(transform.position + transform.up * 0.5f, 0.15f);
		
		if (links == null) {
			return;
		}
		for (int i = 0; i < links.Length; i++) {
			if (isCycling && links[i].Target.isCycling) {
				if (links[i].Dynamic) {
					Gizmos.color = Color.magenta;
				}
				else {
					Gizmos.color = Color.red;
				}
			}
			else {
				if (links[i].Dynamic) {
					Gizmos.color = Color.yellow;
				}
				else {
					Gizmos.color = Color.blue;
				}
			}
			Gizmos.DrawLine(links[i].Origin + transform.up * 0.5f, links[i].Destination + transform.up * 0.5f);
		}
	}
	
	/// <summary>
	/// Removes the link only from this point's side; the target keeps its own links back.
	/// </summary>
	public void RemoveLinkTo(NavigationPoint target) {
		links = links.Where (t => t.Target != target).ToArray ();
		linkedPoints = linkedPoints.Where (t => t != target).ToArray ();
	}
	
	void Start() {
		pointTransform = transform;
	}
	
	/// <summary>
	/// alreadyChecked is shared across all neighbours, so a node reached from one neighbour is not
	/// walked again from another.
	/// </summary>
	public void CheckNavigationCycles() {
		List<NavigationPoint> alreadyChecked = new List<NavigationPoint>();
		alreadyChecked.Add (this);
		for (int i = 0; i < linkedPoints.Length; i++) {
			isCycling = Cycles(this, this, linkedPoints[i], ref alreadyChecked);
			if (isCycling) {
				break;
			}
		}
	}
	
	public NavigationRoute findRoute(List<NavigationPoint> destinations, Vector3 destinationPosition) {
		List<NavigationPoint> alreadyVisited = new List<NavigationPoint>();
		List<NavigationPoint> fullyExplored = new List<NavigationPoint>();
		return findRoute (destinations, destinationPosition, ref alreadyVisited, ref fullyExplored, 0, -1);
	}
	
	private NavigationRoute findRoute(List<NavigationPoint> destinations, Vector3 destinationPosition, ref List<NavigationPoint> alreadyVisited, ref List<NavigationPoint> fullyExplored, float walkedDistance, float bestRouteDistance) {
		NavigationCycles++;
		// On reaching a destination point the route is just this point followed by the exact goal
		// position; callers then prepend their own positions.
		if (destinations.IndexOf(this) != -1) {
			alreadyVisited.Add(this);
			NavigationRoute nr = new NavigationRoute();
			nr.AddStep(pointTransform.position);
			nr.AddStep(destinationPosition);
			return nr;
		}
		alreadyVisited.Add(this);
		NavigationRoute response;
		NavigationRoute auxResponse = null;
		float bestDistance = -1;
		List<NavigationLink> allowedLinks = new List<NavigationLink>();
		for (int i = 0; i < links.Length; i++) {
			if (!links[i].Dynamic || (links[i].Dynamic && links[i].canReachEnd)) {
				if (links[i].Target.pointEnabled && alreadyVisited.IndexOf(links[i].Target) == -1 && fullyExplored.IndexOf(links[i].Target) == -1) {
					// A bestRouteDistance of -1 means no bound yet. Otherwise links whose walked
					// total already reaches the bound are pruned.
					if (walkedDistance + links[i].Length < bestRouteDistance || bestRouteDistance == -1) {
						allowedLinks.Add(links[i]);
						// Admitted targets are marked visited now, so deeper branches cannot reach
						// them by a longer detour.
						alreadyVisited.Add(links[i].Target);
					}
				}
			}
		}
		
		// Points off any cycle cannot be reached a better way, so they are closed to all later
		// branches. Cycling points are closed only when all but one link was admitted and there
		// are more than two links.
		if (!isCycling) { 
			fullyExplored.Add(this);
		}
		else {
			if (allowedLinks.Count == links.Length - 1 && links.Length > 2) {
				fullyExplored.Add (this);
			}
		}
		allowedLinks = orderByNearest (allowedLinks, destinationPosition);
		for (int i = 0; i < allowedLinks.Count; i++) {
			float travelledDistance = walkedDistance + allowedLinks[i].Length;
			// Each branch gets its own copy of the visited list, so one sibling's deeper visits do
			// not block the next sibling.
			List<NavigationPoint> auxVisited = new List<NavigationPoint>();
			auxVisited.AddRange (alreadyVisited);
			// The bound handed on is measured from the search's start, like walkedDistance.
			response = allowedLinks[i].Target.findRoute(destinations, destinationPosition, ref auxVisited, ref fullyExplored, travelledDistance, bestDistance == -1 ? -1 : walkedDistance + bestDistance);
			if (response != null) {
				// bestDistance is measured from this point. For example, a link of 2 followed by a
				// sub-route of 5 beats an earlier best of 8.
				if (auxResponse == null || (auxResponse != null && allowedLinks[i].Length + response.Length < bestDistance) || bestDistance == -1) {
					auxResponse = response;
					// Prepending changes the returned route object in place.
					auxResponse.AddStepaAtStart (pointTransform.position);
					bestDistance = auxResponse.Length;
				}
			}
		}
		
		return auxResponse;
	}
	
	/// <summary>
	/// Sorts by straight-line distance from each link's target to the goal; equal distances keep
	/// their original order. The input list is emptied in the process.
	/// </summary>
	static List<NavigationLink> orderByNearest(List<NavigationLink> links, Vector3 destination) {
		if (links.Count <= 1) {
			return links;
		}
		List<float> distances = new List<float>();
		List<NavigationLink> responses = new List<NavigationLink>();
		for (int i = 0; i < links.Count; i++) {
			distances.Add (Vector3.Distance(destination, links[i].Target.pointTransform.position));
		}
		List<float> sortedDistances = new List<float>();
		sortedDistances.AddRange (distances);
		sortedDistances.Sort ();
		while (sortedDistances.Count > 0) {
			int index = distances.IndexOf (sortedDistances[0]);
			responses.Add(links[index]);
			links.RemoveAt(index);
			distances.RemoveAt (index);
			sortedDistances.RemoveAt (0);
		}
		
		return responses;
		}
		
	/// <summary>
	/// Reports a cycle when a path returns to the origin through a node other than a direct
	/// neighbour coming straight back, so only loops of three or more points count.
	/// </summary>
	static bool Cycles(NavigationPoint originNode, NavigationPoint parent, NavigationPoint node, ref List<NavigationPoint> alreadyChecked) {
		bool cycles = false;
		alreadyChecked.Add(node);
		for (int i = 0; i < node.linkedPoints.Length; i++) {
			if (node.linkedPoints[i] == originNode && originNode != parent) {
				return true;
			}
			if (alreadyChecked.IndexOf(node.linkedPoints[i]) == -1) {
				cycles = Cycles (originNode, node, node.linkedPoints[i], ref alreadyChecked);
				if (cycles) {
					break;
				}
			}
		}	
		return cycles;
	}
}
