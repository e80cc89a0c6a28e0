/*
 * Populate rebuilds a ring of random prefabs around this object: it destroys all current children,
 * then for each index makes an empty pivot child, puts a scaled clone radius units up the pivot's
 * Y axis, and turns the pivot about Z by 360 divided by copies times the index.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Round Belt")]
public class RoundBelt : MonoBehaviour {
	public GameObject[] distributionObjects;
	public float copies = 0;
	public float radius = 5.0f;
	public float objectScale = 1.0f;
	
	public void Populate() {
		
		while(transform.childCount > 0) {
			GameObject child = transform.GetChild(0).gameObject;
			child.transform.parent = null;
			DestroyImmediate(child);
		}
		
		// copies is a float, so 2.5 makes three clones spaced 144 degrees apart.
		for(int i = 0; i < copies; i++) {
			CreateAClone(i);
		}	
	}
	
	private void CreateAClone(int index) {
		int itemIndex = Random.Range(0, distributionObjects.Length);
		
		GameObject parentOfClone = new GameObject("object " + index);
		parentOfClone.transform.parent = transform;
		parentOfClone.transform.localPosition = new Vector3(0,0,0);
		
		GameObject go = Instantiate(distributionObjects[itemIndex]) as GameObject;
		
		Transform clone = go.transform;
		
		clone.localScale = new Vector3(objectScale, objectScale, objectScale);
		
		clone.parent = parentOfClone.transform;
		
		clone.localRotation = Quaternion.identity;
		clone.localPosition = new Vector3(0, radius, 0);
		
		// E.g., 4 copies put pivots at 0, 90, 180 and 270 degrees.
		parentOfClone.transform.localRotation = Quaternion.Euler(0f, 0f, (360.0f/copies) * index);
	}
}
