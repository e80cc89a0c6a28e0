/*
 * Shows a DualShock 4 or Xbox button icon while a controller is in use and clears it otherwise.
 */
using UnityEngine;

public class GamepadButtonIcon : MonoBehaviour 
{
	public Texture XBoxTexture;
	public Texture Ps4Texture;

	private GUITexture texture;
	/// <summary>
	/// The icon is chosen only when controller use starts, so it is not re-picked while a
	/// controller stays in use.
	/// </summary>
	private bool wasUsingAGamepad;

	// Use this for initialization
	void Start () 
	{
		texture = guiTexture;
		texture.texture = null;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameInput.UsingAController && !wasUsingAGamepad)
		{
			if(GameInput.UsingDualShock4)
			{
				texture.texture = Ps4Texture;
			}
			else
			{
				texture.texture = XBoxTexture;	
			}
			
			wasUsingAGamepad = true;
		}
		
		if(!GameInput.UsingAController && wasUsingAGamepad)
		{
			texture.texture = null;
			wasUsingAGamepad = false;
		}
	}
}
