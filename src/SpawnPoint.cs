/*
 * Marks a spawn location in the editor with a red half-unit cube that rests on the point along its
 * up direction.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Gameplay/Spawn Point")]
public class SpawnPoint : MonoBehaviour {

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(transform.position + 0.25f * transform.up, new Vector3(0.5f, 0.5f, 0.5f));
    }

	// Use this for initialization
	void Start () {
	
	}
}
