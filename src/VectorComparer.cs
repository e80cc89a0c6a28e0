/*
 * Equality comparer that treats vectors as equal when they are identical or when each component
 * matches per Mathf.Approximately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VectorComparer : IEqualityComparer<Vector3> {
	public bool Equals(Vector3 a, Vector3 b) {
		return Vector3.Distance(a, b) == 0 ||
			a == b || 
				(Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y) && Mathf.Approximately (a.z, b.z));
	}
	
	public int GetHashCode(Vector3 v) {
		return v.GetHashCode();
	}
}
