/*
 * Builds a navigation cache for every CubeWorld in the scene and answers route queries between two
 * WorldBlocks on the same cube side. BuildSystemNavigationCache has to run first. It files each
 * NavigationPoint under its world and side, records each side's face blocks by "row-column" name,
 * and flood-fills them into groups of 4-connected blocks of equal height. FindRoute returns a
 * direct two-step route when CanBeReached finds a clear, level straight path. Otherwise it
 * collects reachable NavigationPoints near both ends and lets GetBestRoute pick the shortest chain
 * between them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NavigationData
{
	//Layer Constants
	private const string DINAMYC_COLLIDER_LAYER = "Dynamic Colliders";
	private const string AVOID_PLAYER_LAYER = "Avoid Player";
	/// <summary>
	/// The cache to save the Navigation Data
	/// </summary>
	public SystemNavigationCache cache;


	public NavigationData ()
	{

	}

	/// <summary>
	/// Builds the System Navigation Cache on the fly.
	/// </summary>
	public void BuildSystemNavigationCache ()
	{
		// Replaces any earlier cache, so a rebuild starts from empty lists and groups.
		cache = new SystemNavigationCache ();


		NavigationPoint[] points = (NavigationPoint[])UnityEngine.Object.FindObjectsOfType (typeof(NavigationPoint));
		CubeWorld[] worlds = (CubeWorld[])UnityEngine.Object.FindObjectsOfType (typeof(CubeWorld));

		for (int i = 0; i < worlds.Length; i++) {
			cache.worlds.Add (worlds [i], new WorldNavigationCache ());
		}

		for (int i = 0; i < points.Length; i++) {
			// Each point's World must be one of the worlds found above, and its WorldSide must be
			// one of the six side names; otherwise the dictionary indexer throws.
			cache.worlds [points [i].World].sides [points [i].WorldSide].points.Add (points [i]);

		}
		//Build Navigation Face Blocks
		string[] sides = new string[] { "TopSide", "BottomSide", "LeftSide", "RightSide", "FrontSide", "BackSide" };
		for (int i = 0; i < worlds.Length; i++) {
			for (int j = 0; j < sides.Length; j++) {
				Transform aux = worlds [i].transform.FindChild (sides [j]);
				for (int r = 0; r < worlds[i].WorldSize; r++) {
					for (int c = 0; c < worlds[i].WorldSize; c++) {
						// Blocks are children named row-column, e.g. row 2, column 5 is "2-5". A
						// missing name is a hole in the face and is skipped.
						if (aux.transform.FindChild (r + "-" + c) != null) {
							WorldBlock block = aux.transform.FindChild (r + "-" + c).GetComponent <WorldBlock >();
							cache.worlds [worlds [i]].sides [sides[j]].faceBlocks.Add (r + "-" + c, block);

							// A block that an earlier flood fill already placed keeps its group,
							// and only unseen blocks seed a new one, so each block lands in at
							// most one group.
							int blockGroupIndex = cache.worlds [worlds [i]].sides [sides[j]].findBlockGroupIndex (block);
							if (blockGroupIndex == -1) {
								BuildBlockGroup(worlds [i],sides[j],block,r,c);
							}
						}
					}
				} 
			}
		}
	}

	/// <summary>
	/// Starts a new group with the seed block and probes its four grid neighbours; e.g. a seed at
	/// 3-3 probes 2-3, 4-3, 3-2 and 3-4.
	/// </summary>
	private void BuildBlockGroup(CubeWorld world, string side, WorldBlock block, int row,int column){
		cache.worlds [world].sides [side].blockGroups.Add (new NavigationBlockGroup ());
		// The group just added is last, so its index is Count - 1.
		int groupIndex = cache.worlds [world].sides [side].blockGroups.Count - 1;

		cache.worlds [world].sides [side].blockGroups [groupIndex].blocks.Add (block);
		TryToAddToBlockGroup (world, side, groupIndex, block, row - 1, column);
		TryToAddToBlockGroup (world, side, groupIndex, block, row + 1, column);
		TryToAddToBlockGroup (world, side, groupIndex, block, row, column - 1);
		TryToAddToBlockGroup (world, side, groupIndex, block, row, column + 1);

	}
	/// <summary>
	/// Recursive flood fill. A neighbour joins when it is inside the WorldSize grid, exists as a
	/// child, is not yet in the group and has the reference height; it then probes its own
	/// neighbours. Passing the seed as reference keeps the whole group at the seed's height.
	/// </summary>
	private void TryToAddToBlockGroup(CubeWorld world, string side, int groupIndex, WorldBlock reference, int row,int column){
		if (row < 0 || row >= world.WorldSize || column <0 || column>=world.WorldSize) {
			return;
		}
		Transform aux = world.transform.FindChild (side);
		if (aux.transform.FindChild (row + "-" + column) == null) {
			return;
		}
		WorldBlock block = aux.transform.FindChild (row + "-" + column).GetComponent <WorldBlock >();
		// Without this membership check, two same-height neighbours would keep re-adding each
		// other forever.
		if (cache.worlds [world].sides [side].blockGroups [groupIndex].blocks.Contains (block)) {
			return;
		}
		if (block.height == reference.height) {
			cache.worlds [world].sides [side].blockGroups [groupIndex].blocks.Add (block);
			TryToAddToBlockGroup (world, side, groupIndex, reference, row - 1, column);
			TryToAddToBlockGroup (world, side, groupIndex, reference, row + 1, column);
			TryToAddToBlockGroup (world, side, groupIndex, reference, row, column - 1);
			TryToAddToBlockGroup (world, side, groupIndex, reference, row, column + 1);

		}

	}

	/// <summary>
	/// Returns null for a missing block, different side transforms, different heights, different
	/// block groups, or when no point chain is found.
	/// </summary>
	public NavigationRoute FindRoute(Vector3 position, WorldBlock origin, WorldBlock destination){
		NavigationRoute route = null;

		if (origin == null || destination == null) {
			return null;
		}

		Transform originSide = origin.transform.parent;
		Transform destinationSide = destination.transform.parent;

		Transform originBlockT = origin.transform;
		Transform destinationBlockT = destination.transform;
		//Quick check: Worlds Possibilities
		if (originSide != destinationSide) {
			return null;
		}
		//Quick check: Elevation
		if (origin.height != destination.height) {
			return null;
		}

		// A clear straight path gives a route of exactly two steps, the start position and the
		// destination block's position, and uses no navigation points.
		if (CanBeReached (position, origin, destination)) {
			route = new NavigationRoute ();
			route.AddStep (position);
			route.AddStep (destinationBlockT.position);
		} else {
			string sideName = originSide.name;
			// Two blocks that are in no group both give -1, so they pass this test.
			int originBlockGroupIndex = cache.worlds [origin.World].sides [sideName].findBlockGroupIndex (origin);
			int destinationBlockGroupIndex = cache.worlds [destination.World].sides [sideName].findBlockGroupIndex (destination);
			if (originBlockGroupIndex != destinationBlockGroupIndex) {
				Debug.Log ("Grupos de bloques diferentes");
				return null;
			}
			// Both lists are sorted nearest first, one measured from the start and one from the
			// destination block.
			List<NavigationPoint> originPoints = GetReacheablePoints (position, origin, cache.worlds [origin.World].sides [sideName].points);
			List<NavigationPoint> destinationPoints = GetReacheablePoints (destinationBlockT.position, destination, cache.worlds [origin.World].sides [sideName].points);

			route = GetBestRoute (position, destinationBlockT.position, originPoints, destinationPoints);
			if (route != null) {
				originPoints = GetReacheablePoints (position, origin, cache.worlds [origin.World].sides [sideName].points);
				route.Optimize (originPoints);
				route.AddStepaAtStart (position);
				route.Simplify ();

			}

		}
		return route;
	}


	/// <summary>
	/// Determines whether this instance can be reached the specified origin at least one point in the specified destination.
	/// </summary>
	/// <returns><c>true</c> if this instance can be reached the specified origin destination; otherwise, <c>false</c>.</returns>
	/// <param name="origin">Origin.</param>
	/// <param name="destination">Destination.</param>
	public bool CanBeReached (Vector3 origin, WorldBlock originBlock, WorldBlock destination)
	{

		int layerMask;
		int worldSideLayer = 1 << LayerMask.NameToLayer ("WorldSide");
		int worldCollidersLayer = 1 << LayerMask.NameToLayer ("WorldColliders");
		int dynamicCollidersLayer = 1 << LayerMask.NameToLayer (DINAMYC_COLLIDER_LAYER);
		int avoidPlayerLayer = 1 << LayerMask.NameToLayer (AVOID_PLAYER_LAYER);
		// The ground mask is for the downward probes; the full mask also stops the sweeps at
		// dynamic and avoid-player colliders.
		layerMask = worldSideLayer | worldCollidersLayer;
		int fullLayerMask = layerMask | dynamicCollidersLayer | avoidPlayerLayer;
		if (originBlock.transform.parent != destination.transform.parent) {
			return false;
		}
		// Unity's Vector3 == allows a tiny tolerance, so standing on the destination's centre
		// counts as reached before any physics test.
		if (origin == destination.transform.position) {
			return true;
		}
		if (cache.worlds [originBlock.World].sides [originBlock.transform.parent.name].findBlockGroupIndex (originBlock) !=
			cache.worlds [destination.World].sides [destination.transform.parent.name].findBlockGroupIndex (destination)) {
			return false;
		}
		RaycastHit hit;
		// Sweeps a sphere of radius 0.49 from half a unit above the surface toward the
		// destination, then the reverse way. Sweeping both ways matters because a SphereCast does
		// not report colliders it starts inside.
		if (Physics.SphereCast (origin + destination.transform.parent.up * 0.5f, 0.49f, destination.transform.position - origin, out hit, Vector3.Distance (origin, destination.transform.position), fullLayerMask)) {
			return false;
		}
		if (Physics.SphereCast (destination.transform.position + destination.transform.parent.up * 0.5f, 0.49f, origin - destination.transform.position, out hit, Vector3.Distance (origin, destination.transform.position), fullLayerMask)) {
			return false;
		}


		//Ray checking
		RaycastHit auxHit;
		// Walks the line in steps of 0.05 units, probing up to 10 units down from half a unit
		// above the surface; a 3-unit gap takes about 60 probes. The walk ends when a probe lands
		// on the destination block.
		bool canBeReached = true;
		int failedBlocks = 0;
		Vector3 aux = origin;
		WorldBlock currentBlock = originBlock;
		while (currentBlock != destination && canBeReached) {
			aux = Vector3.MoveTowards (aux, destination.transform.position, 0.05f);
			Ray rayAux = new Ray (aux + originBlock.transform.parent.up * 0.5f, -originBlock.transform.parent.up);
			if (Physics.Raycast (rayAux, out auxHit, 10, layerMask)) {
				failedBlocks=0;
				try {
					// A collider without a WorldBlock leaves currentBlock null, so the transform
					// access throws and the catch fails the path.
					currentBlock = auxHit.collider.GetComponent<WorldBlock>();
					// A different height on the same side fails the path; blocks under other
					// parents are accepted.
					if(currentBlock.transform.parent == originBlock.transform.parent && originBlock.height!=currentBlock.height){
						canBeReached = false;
					}
				} catch {
					canBeReached=false;
				}
			} else {
				// One missed probe is allowed, but a second miss in a row fails the path.
				failedBlocks++;
				if(failedBlocks>1){
					canBeReached = false;
				}
			}
		}
		if(!canBeReached){
			return false;
		}

		// This walk and the next start half a unit to either side of origin along the side's right
		// axis and converge on the destination centre. failedBlocks is 0 here, because the
		// previous walk can only end after a hit.
		aux = origin + originBlock.transform.parent.right * 0.5f;
		currentBlock = originBlock;
		while (currentBlock != destination && canBeReached) {
			aux = Vector3.MoveTowards (aux, destination.transform.position, 0.05f);
			Ray rayAux = new Ray (aux + originBlock.transform.parent.up * 0.5f, -originBlock.transform.parent.up);
			if (Physics.Raycast (rayAux, out auxHit, 10, layerMask)) {
				failedBlocks=0;
				try {
					currentBlock = auxHit.collider.GetComponent<WorldBlock>();
					if(currentBlock.transform.parent == originBlock.transform.parent && originBlock.height!=currentBlock.height){
						canBeReached = false;
					}
				} catch {
					canBeReached=false;
				}
			} else {
				failedBlocks++;
				if(failedBlocks>1){
					canBeReached = false;
				}
			}
		}
		if(!canBeReached){
			return false;
		}

		aux = origin - originBlock.transform.parent.right * 0.5f;
		currentBlock = originBlock;
		while (currentBlock != destination && canBeReached) {
			aux = Vector3.MoveTowards (aux, destination.transform.position, 0.05f);
			Ray rayAux = new Ray (aux + originBlock.transform.parent.up * 0.5f, -originBlock.transform.parent.up);
			if (Physics.Raycast (rayAux, out auxHit, 10, layerMask)) {
				try {
					failedBlocks=0;
					currentBlock = auxHit.collider.GetComponent<WorldBlock>();
					if(currentBlock.transform.parent == originBlock.transform.parent && originBlock.height!=currentBlock.height){
						canBeReached = false;
					}
				} catch {
					canBeReached=false;
				}
			} else {
				failedBlocks++;
				if(failedBlocks>1){
					canBeReached = false;
				}
			}
		}
		if(!canBeReached){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Keeps the enabled points whose block, found under originBlock's side by the name column +
	/// "-" + row, passes CanBeReached from origin.
	/// </summary>
	private List<NavigationPoint> GetReacheablePoints (Vector3 origin, WorldBlock originBlock, List<NavigationPoint> availablePoints)
	{
		SortedList<float,NavigationPoint> aux = new SortedList<float, NavigationPoint> ();
		for (int i = 0; i < availablePoints.Count; i++) {
			if (availablePoints [i].PointEnabled) {
				WorldBlock block = originBlock.transform.parent.FindChild (availablePoints [i].column + "-" + availablePoints [i].row).GetComponent <WorldBlock >();
				if (CanBeReached (origin, originBlock, block)) {
					float dist = Vector3.Distance (origin, availablePoints [i].pointTransform.position) ;

					// SortedList rejects duplicate keys, so equal distances are nudged up; e.g.
					// two points at 4.0 become keys 4.0 and 4.0001, and the first point found
					// stays first.
					while(aux.ContainsKey(dist)){
						dist+=0.0001f;
					}
					aux.Add (dist, availablePoints [i]);
				}
			}
		}
		List<NavigationPoint> result = new List<NavigationPoint> ();
		result.AddRange (aux.Values);
		return result;

	}

	/// <summary>
	/// Gets the best route from the available origins to any of the destination points, where the
	/// best route is the shortest available route.
	/// </summary>
	/// <returns>The best route.</returns>
	/// <param name="origin">Origin.</param>
	/// <param name="destination">Destination.</param>
	private NavigationRoute GetBestRoute(Vector3 originPoint, Vector3 destinationPoint, List<NavigationPoint>origins, List<NavigationPoint> destinations){
		// Resets the static counter logged after the loop, so the logged count covers this call
		// only.
		NavigationPoint.NavigationCycles = 0;
		NavigationRoute best = null;
		float bestOriginDistance = 0;
		// If origins is empty, best stays null.
		for (int i = 0; i < origins.Count; i++) {
			float originDistance = Vector3.Distance(origins[i].pointTransform.position,originPoint);
			NavigationRoute route = origins[i].findRoute(destinations,destinationPoint);

			if(route!=null){
				// Routes are compared by Length plus the leg from the start to their first point,
				// the stored best with its own leg.
				if(best==null ||(best!=null && route.Length + originDistance<best.Length + bestOriginDistance)){
					best = route;
					bestOriginDistance = originDistance;
				}

			}
		}
		Debug.Log ("Navigation Cycles: " + NavigationPoint.NavigationCycles);
		return best;
	}


	/// <summary>
	/// Orders points by the length of position → point → destination, shortest first; e.g. sums [5,
	/// 3] give [points[1], points[0]]. Entries are removed from the passed list, so it is empty
	/// afterwards.
	/// </summary>
	private List<NavigationPoint> orderByNearest (List<NavigationPoint> points, Vector3 position, Vector3 destination)
	{
		List<float> distances = new List<float> ();
		List<NavigationPoint> result = new List<NavigationPoint> ();

		for (int i = 0; i < points.Count; i++) {
			distances.Add (Vector3.Distance (position, points [i].pointTransform.position)
				+ Vector3.Distance (destination, points [i].pointTransform.position));
		}
		List<float> distancesAux = new List<float> ();
		distancesAux.AddRange (distances);
		distancesAux.Sort ();
		while (distancesAux.Count>0) {
			// IndexOf takes the first remaining equal sum. Removing it from both lists keeps their
			// indexes aligned, so an equal sum moves on to the next point.
			int index = distances.IndexOf (distancesAux [0]);
			result.Add (points [index]);
			points.RemoveAt (index);
			distances.RemoveAt (index);
			distancesAux.RemoveAt (0);
		}
		return result;

	}


}
