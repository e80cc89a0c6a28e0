using System.Collections.Generic;
using System;

/// <summary>
/// System navigation cache. Stores the status of the NavigationPoints.
/// </summary>
[Serializable]
public class SystemNavigationCache
{
	/// <summary>
	/// Keyed by the CubeWorld component; a world created after the build has no entry until the
	/// cache is rebuilt.
	/// </summary>
	public Dictionary<CubeWorld, WorldNavigationCache> worlds;
	public SystemNavigationCache ()
	{
		worlds = new Dictionary<CubeWorld, WorldNavigationCache> ();
	}

}
