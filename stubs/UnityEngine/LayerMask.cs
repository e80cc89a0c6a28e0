// Stand-in for UnityEngine's LayerMask (not the real engine): the built-in layer names, and new names
// numbered from 8 in the order they are first asked for (the project's layer list is not available).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = CreateNames();

		static string[] CreateNames()
		{
			string[] n = new string[32];
			n[0] = "Default";
			n[1] = "TransparentFX";
			n[2] = "Ignore Raycast";
			n[4] = "Water";
			n[5] = "UI";
			return n;
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			lock (names) {
				for (int i = 0; i < 32; i++)
					if (names[i] == layerName)
						return i;
				for (int i = 8; i < 32; i++)
					if (names[i] == null) {
						names[i] = layerName;
						return i;
					}
			}
			return -1;
		}
	}
}
