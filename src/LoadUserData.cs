/*
 * Loads user data through UserData.LoadUserData once, when this component starts.
 */
using UnityEngine;

public class LoadUserData: MonoBehaviour {

	void Start () {

		UserData.LoadUserData();
	
	}

	void Update () {
	
	}
}
