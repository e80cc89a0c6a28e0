/*
 * On a GUI click, unpauses the level, hides hideMenu, sets PauseMenu's local y to 0 and then
 * restarts the level.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/GUI/Behaviors/Restart Level onclick")]
[RequireComponent (typeof(SELSAVIAGuiClickComponent))]
public class GuiRestartLevelOnClick : MonoBehaviour {
	
	private Level level;

	public GameObject hideMenu;
	public Transform PauseMenu;

	
	public virtual void Start(){
		level = (Level) FindObjectOfType(typeof(Level));
	}
	
	private void OnGUIClick() {

		level.UnPause ();
		hideMenu.SetActiveRecursively(false);
		Vector3 position = PauseMenu.localPosition;
		position.y = 0;
		PauseMenu.localPosition = position;
		level.RestartLevel ();
	
	}
}
