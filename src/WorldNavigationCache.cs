/*
 * Per-world cache that holds one WorldSideNavigationCache for each of the six cube side names.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// Stores the status of the world side navigation points.
/// </summary>
[Serializable]
public class WorldNavigationCache
{
	public Dictionary<String, WorldSideNavigationCache> sides;

	public WorldNavigationCache ()
	{
		sides = new Dictionary<string, WorldSideNavigationCache> ();
		// The keys must match the side child names NavigationData looks up; any other name makes
		// the indexer throw.
		sides.Add ("TopSide", new WorldSideNavigationCache ());
		sides.Add ("BottomSide", new WorldSideNavigationCache ());
		sides.Add ("FrontSide", new WorldSideNavigationCache ());
		sides.Add ("BackSide", new WorldSideNavigationCache ());
		sides.Add ("LeftSide", new WorldSideNavigationCache ());
		sides.Add ("RightSide", new WorldSideNavigationCache ());


	}
}
