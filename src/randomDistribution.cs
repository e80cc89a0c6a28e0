/*
 * Populate replaces all children with random prefabs, each given a random uniform scale and
 * rotation and placed in a random direction from this object at a random distance between the min
 * and max.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Random distribution")]
public class randomDistribution : MonoBehaviour {
	public GameObject[] distributionObjects;
	public float copies;
	public float minimunDistanceFromCenter;
	public float maximumDistanceFromCenter;
	public float minimumScale;
	public float maximumScale;
	public void Populate() {
		
		while(transform.childCount > 0) {
			GameObject child = transform.GetChild(0).gameObject;
			child.transform.parent = null;
			DestroyImmediate(child);
		}
		
		for(int i = 0; i < copies; i++) {
			CreateAClone();
		}	
	}
	
	private void CreateAClone() {
		int itemIndex = Random.Range(0, distributionObjects.Length);
		
		GameObject go = Instantiate(distributionObjects[itemIndex]) as GameObject;
		Transform clone = go.transform;
		float scale = Random.Range(minimumScale, maximumScale);
		
		clone.localScale = new Vector3(scale, scale, scale);
		clone.rotation = Random.rotation;
		
		clone.parent = transform;
		Vector3 randomPosition = Random.onUnitSphere;
		float randomDistance = Random.Range(minimunDistanceFromCenter, maximumDistanceFromCenter);
		
		// onUnitSphere has length 1, so each clone lands exactly randomDistance from this position
		// in world space.
		clone.position = transform.position + randomPosition * randomDistance;
	}
}
