/*
 * Forwards each OnLanguageChanged call to the PlayMaker FSM as its SWITCH event.
 */
using UnityEngine;

public class LevelNameChanger : MonoBehaviour {
	public PlayMakerFSM fsm;
	
	private void Start () {
	}

	void OnLanguageChanged(){
		fsm.SendEvent("SWITCH");
	}
}
