using UnityEngine;

/// <summary>
/// Holds no behaviour; it only serves as a marker component.
/// </summary>
public class LaserSatellite : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
