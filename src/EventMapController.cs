using UnityEngine;

/// <summary>
/// The target object always starts hidden.
/// </summary>
public class EventMapController : MonoBehaviour {

	public LevelSelector selector;
	public GameObject targetObject;
	
	// Use this for initialization
	void Start () {
		targetObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
