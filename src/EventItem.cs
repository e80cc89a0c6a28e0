/*
 * Hides a target object when something tagged "Player" enters this object's trigger, and records
 * that the item was taken.
 */
using UnityEngine;

public class EventItem : MonoBehaviour {

	private bool taken = false;
	public GameObject targetObject;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other) {        
        if (other.CompareTag("Player"))
        {
            setTaken(true);
        }
    }
	
	/// <summary>
	/// Only a true argument changes state, so setTaken(false) does nothing and a taken item stays
	/// taken.
	/// </summary>
	public void setTaken(bool taken) {
		if (taken) {
			this.taken = taken;
			targetObject.SetActive(!taken);
			Debug.Log ("Object taken");
		}
		
	}
	
	public bool IsTaken {
		get {
			return taken;
		}
	}
}
