/*
 * Swaps camera effects between play and pause: Pause turns off every in-game effect and turns on
 * every pause effect, and UnPause does the reverse. A null array is skipped.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Camera/SubCamera")]
public class Subcamera : MonoBehaviour {	
	
	public MonoBehaviour[] InGameActiveEffects;
	public MonoBehaviour[] PauseActiveEffects;
	
	// Use this for initialization
	void Start () {	
	}
	
	public void Pause () {
		EnablePauseEffects();
	}
	
	public void UnPause () {
		DisablePauseEffects();
	}
	
	
	// Pause & Unpause effects
	// --------------------------
	void EnablePauseEffects() {
		
		if (InGameActiveEffects!=null) {
		for (int j = 0;j < InGameActiveEffects.Length;j++){
			InGameActiveEffects[j].enabled = false;
		}
		}
		
		if (PauseActiveEffects!=null) {
		for (int j = 0;j < PauseActiveEffects.Length;j++){
			PauseActiveEffects[j].enabled = true;
		}
		}
	}
	
	void DisablePauseEffects() {

		// Pause effects go off before in-game effects come back on, the reverse of the pause
		// order.
		if (PauseActiveEffects!=null) {		
		for (int j = 0;j < PauseActiveEffects.Length;j++){
			PauseActiveEffects[j].enabled = false;
		}
		}
		
		if (InGameActiveEffects!=null) {
		for (int j = 0;j < InGameActiveEffects.Length;j++){
			InGameActiveEffects[j].enabled = true;
		}		
		}
	}
}
