/*
 * Hides the system cursor at start and again every frame.
 */
using UnityEngine;

public class MainMenuCursor : MonoBehaviour {

	private void Start(){
		Screen.showCursor = false;
	}

	private void Update () {
		Screen.showCursor = false;
	}
}
