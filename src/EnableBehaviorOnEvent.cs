using UnityEngine;

/// <summary>
/// enableBehaviors set means the behaviours start disabled and are enabled later by an event.
/// </summary>
public class EnableBehaviorOnEvent : MonoBehaviour {
		
	public bool enableBehaviors = false;
	public MonoBehaviour[] behaviours;
	
	// Use this for initialization
	void Start () {	
		for (int i = 0; i < behaviours.Length; i++) {
			behaviours[i].enabled = !enableBehaviors;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
