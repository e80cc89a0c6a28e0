/*
 * Holds one side's navigation points, its block groups and its face blocks keyed by "row-column".
 * findBlockGroupIndex scans the groups in order and returns the first group that holds the block,
 * or -1.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class WorldSideNavigationCache
{
	public List<NavigationPoint> points;
	public List<NavigationBlockGroup> blockGroups;
	public SortedDictionary<String,WorldBlock> faceBlocks;

	public WorldSideNavigationCache ()
	{
		points = new List<NavigationPoint> ();
		blockGroups = new List<NavigationBlockGroup> ();
		faceBlocks = new SortedDictionary<string, WorldBlock> ();
	}
	
	public int findBlockGroupIndex(WorldBlock block){
		for (int i = 0; i < blockGroups.Count; i++) {
			if(blockGroups[i].blocks.Contains(block)){
				return i;
			}
		}
		return -1;
	}
}
