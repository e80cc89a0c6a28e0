/*
 * On Escape, hides this menu and shows PreviousMenu, or unpauses the level when no previous menu
 * is set.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Menus/Menu Escape key")]
public class GuiMenuEscape : MonoBehaviour {

	public GameObject PreviousMenu;

	private Level level;

	private void Start(){
		level = (Level) FindObjectOfType(typeof(Level));
	}

	private void Update () {
		if (SELSAVIAInput.Instance.getKeyDown("Escape")) {
			gameObject.SetActiveRecursively(false);
			if(PreviousMenu != null){
				PreviousMenu.SetActiveRecursively(true);
			}else{
				level.UnPause();
			}
		}
	}


}
