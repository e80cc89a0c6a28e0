/*
 * Switches a mesh's material between a mouse icon and a PS4 or Xbox icon. The switch happens only
 * when controller use starts or stops, which is tracked by wasUsingAGamepad.
 */
using UnityEngine;

public class MaterialGamepadButtonIcon : MonoBehaviour {

	public Material mouseSprite;
	public Material XBoxTexture;
	public Material Ps4Texture;
	public MeshRenderer mesh;
	
	private bool wasUsingAGamepad;
	
	
	private void Start () {
		mesh.material = mouseSprite;
	}
	
	private void Update () {
		if (GameInput.UsingAController && !wasUsingAGamepad) {
			if(GameInput.UsingDualShock4){
				mesh.material = Ps4Texture;
			}else{
				mesh.material = XBoxTexture;
			}
			wasUsingAGamepad = true;
		}
		if (!GameInput.UsingAController && wasUsingAGamepad) {
			mesh.material = mouseSprite;
			wasUsingAGamepad = false;
		}
	}
}
