/*
 * Switches the level between paused and unpaused on each GUI click, using the Level found in
 * Start.
 */
using UnityEngine;



[AddComponentMenu("Six Sides of the World/GUI/Behaviors/Pause on click")]
[RequireComponent (typeof(SELSAVIAGuiClickComponent))]
public class GuiPauseOnClick : MonoBehaviour {

	private Level level;

	public virtual void Start(){
		level = (Level) FindObjectOfType(typeof(Level));
	}
	

	private void OnGUIClick() {
		
		if (!level.IsPaused) {
			level.Pause ();
		} else {
			level.UnPause();
		}
	}


}
