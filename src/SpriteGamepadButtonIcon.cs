/*
 * Shows the PS4 or Xbox sprite when controller use begins, and the mouse sprite whenever no
 * controller is in use. Start clears the sprite, so the first Update sets one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteGamepadButtonIcon : MonoBehaviour {
	
	public Sprite mouseSprite;
	public Sprite XBoxTexture;
	public Sprite Ps4Texture;
	public Image texture;

	private bool wasUsingAGamepad;


	private void Start () {
		texture.sprite = null;
	}
	
	private void Update () {
		if (GameInput.UsingAController && !wasUsingAGamepad) {
			if(GameInput.UsingDualShock4){
				texture.sprite = Ps4Texture;
			}else{
				texture.sprite = XBoxTexture;
			}
			wasUsingAGamepad = true;
		}
		if (!GameInput.UsingAController && texture.sprite != mouseSprite) {
			texture.sprite = mouseSprite;
			wasUsingAGamepad = false;
		}
	}
}
