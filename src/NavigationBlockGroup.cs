/*
 * Serializable list of WorldBlocks that NavigationData fills as one flood-filled group.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
[Serializable]
public class NavigationBlockGroup
{
	public List<WorldBlock> blocks;

	public NavigationBlockGroup ()
	{
		blocks = new List<WorldBlock> ();
	}
}
