using UnityEngine;

/// <summary>
/// Objects flagged for a game event start inactive.
/// </summary>
public class EventItemEnabler : MonoBehaviour {

	public bool enableOnGameEvent = false;
	
	// Use this for initialization
	void Start () {
		gameObject.SetActive(!enableOnGameEvent);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
