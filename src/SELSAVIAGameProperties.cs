/*
 * Keeps the player's control, display and gamepad settings in one instance of this
 * ScriptableObject, with a GameConfiguration asset from Resources as the defaults. The first
 * access to Instance or DefaultValues, or a save or load call, runs Initialize. Initialize loads
 * the defaults, creates a fresh instance and fills it from PlayerPrefs. Each setting is stored
 * under a key made of "GameProperties", the current user slot and the setting's name, so UserSlot
 * decides which stored set the next load or save uses.
 */
using UnityEngine;
using System;

[Serializable]
public class SELSAVIAGameProperties:ScriptableObject
{
	static SELSAVIAGameProperties instance;
	static SELSAVIAGameProperties defaultValues;
	
	public static SELSAVIAGameProperties Instance
	{
		get 
		{
			if (instance == null)  
			{
				Initialize();
			}
						
			return instance;
		}
	}
	
	public static SELSAVIAGameProperties DefaultValues
	{
		get 
		{
			// Checks instance rather than defaultValues, because Initialize sets both together.
			if (instance == null)  
			{
				Initialize();
			}
			
			return defaultValues;
		}
	}
	
	static void Initialize()
	{
		// Needs a GameConfiguration asset in Resources; without it, the next line throws on null.
		defaultValues = (SELSAVIAGameProperties)Resources.Load("GameConfiguration");
		
		// These three gamepad defaults are forced to true whatever the asset holds.
		defaultValues.gamepadDualshockLights = true;
		defaultValues.gamepadInvertY = true;
		defaultValues.gamepadRumble = true;



		// The instance starts with the field initializers, then LoadUserPreferences overwrites
		// every setting from PlayerPrefs or the defaults. Because instance is already set at that
		// point, the null check in LoadUserPreferences doesn't call Initialize again.
		instance = (SELSAVIAGameProperties)CreateInstance(typeof(SELSAVIAGameProperties));
		LoadUserPreferences();		
	}
	
	
	public bool invertCameraY = false;
	
	public bool useHighlight = true;	
	public bool useHelperSubtitles = true;

	public float moveStickSensitivity = 1;



	public float lookStickHorizontalSensitivity = 0.25f;
	public float lookStickVerticalSensitivity = 0.25f;
	public float mouseSensitivity = 1;	
	
	public int gameResolutionHeight;
	public int gameResolutionWidth;
	public bool isFullScreen;
	public int graphicQualityLevel;
	
	public bool gamepadRumble;
	public bool gamepadDualshockLights;
	public bool gamepadInvertY;
	
	public PuzzleConfig.PuzzleGameSpeed gameSpeed;



	
	/// <summary>
	/// Slot 1 until it is set. Changing it doesn't reload anything, so call LoadUserPreferences
	/// afterwards to read the new slot's values.
	/// </summary>
	static int userSlot = 1;
	
	/// <summary>
	/// Deletes every PlayerPrefs key, including the achievement and audio keys kept by other
	/// classes, not just this slot's settings.
	/// </summary>
	public static void DeleteAllSavedPreferences(){
		PlayerPrefs.DeleteAll();
	}
	
	public static int  UserSlot{
		get{return userSlot;}
		set{userSlot = value;}
	}
	
	public static void SaveUserPreferences()
	{
		if (instance == null)
		{
			Initialize();
		}
		
		// Booleans are stored as the ints 0 or 1, and on load Convert.ToBoolean turns any nonzero
		// value into true.
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_useHighlight",Convert.ToInt32(instance.useHighlight));
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_useHelperSubtitles",Convert.ToInt32(instance.useHelperSubtitles));
		
		
		PlayerPrefs.SetFloat("GameProperties" + userSlot + "_moveStickSensitivity",instance.moveStickSensitivity);

		PlayerPrefs.SetFloat("GameProperties" + userSlot + "_lookStickHorizontalSensitivity",instance.lookStickHorizontalSensitivity);
		PlayerPrefs.SetFloat("GameProperties" + userSlot + "_lookStickVerticalSensitivity",instance.lookStickVerticalSensitivity);
		PlayerPrefs.SetFloat("GameProperties" + userSlot + "_mouseSensitivity",instance.mouseSensitivity);
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_invertCameraY",Convert.ToInt32(instance.invertCameraY));
		
		// The key names say screenResolution while the fields say gameResolution; changing either
		// key string would orphan values already stored.
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_screenResolutionWidth", instance.gameResolutionWidth);
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_screenResolutionHeight",instance.gameResolutionHeight);
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_isFullScreen",Convert.ToInt32(instance.isFullScreen));
		
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_graphicQuality",instance.graphicQualityLevel);
		// Game speed is stored as the enum's integer value.
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_gameSpeed",(int)instance.gameSpeed);
		
		
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_gamepadRumble",Convert.ToInt32(instance.gamepadRumble));	
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_gamepadDualshockLights",Convert.ToInt32(instance.gamepadDualshockLights));
		PlayerPrefs.SetInt("GameProperties" + userSlot + "_gamepadInvertY",Convert.ToInt32(instance.gamepadInvertY));
		
		PlayerPrefs.Save();
	}
	
	public static void LoadUserPreferences()
	{
		if (instance == null)
		{
			Initialize();
		}

        // Each setting falls back to the asset default when its key is missing for this slot.
        instance.useHighlight = Convert.ToBoolean(PlayerPrefs.GetInt("GameProperties" + userSlot + "_useHighlight", Convert.ToInt32(defaultValues.useHighlight)));
        instance.useHelperSubtitles = Convert.ToBoolean(PlayerPrefs.GetInt("GameProperties" + userSlot + "_useHelperSubtitles", Convert.ToInt32(defaultValues.useHelperSubtitles)));


        instance.moveStickSensitivity = PlayerPrefs.GetFloat("GameProperties" + userSlot + "_moveStickSensitivity", defaultValues.moveStickSensitivity);


        instance.lookStickHorizontalSensitivity = PlayerPrefs.GetFloat("GameProperties" + userSlot + "_lookStickHorizontalSensitivity", defaultValues.lookStickHorizontalSensitivity);
        instance.lookStickVerticalSensitivity = PlayerPrefs.GetFloat("GameProperties" + userSlot + "_lookStickVerticalSensitivity", defaultValues.lookStickVerticalSensitivity);
        instance.mouseSensitivity = PlayerPrefs.GetFloat("GameProperties" + userSlot + "_mouseSensitivity", defaultValues.mouseSensitivity);
        instance.invertCameraY = Convert.ToBoolean(PlayerPrefs.GetInt("GameProperties" + userSlot + "_invertCameraY", Convert.ToInt32(defaultValues.invertCameraY)));
		
        instance.gameResolutionWidth = PlayerPrefs.GetInt("GameProperties" + userSlot + "_screenResolutionWidth", defaultValues.gameResolutionWidth);
        instance.gameResolutionHeight = PlayerPrefs.GetInt("GameProperties" + userSlot + "_screenResolutionHeight", defaultValues.gameResolutionHeight);
        instance.isFullScreen = Convert.ToBoolean(PlayerPrefs.GetInt("GameProperties" + userSlot + "_isFullScreen", Convert.ToInt32(defaultValues.isFullScreen)));
		
        instance.graphicQualityLevel = PlayerPrefs.GetInt("GameProperties" + userSlot + "_graphicQuality", defaultValues.graphicQualityLevel);

        // Game speed falls back to enum value 0 rather than the asset default. The loaded value is
        // also pushed into PuzzleConfig.PuzzleSpeed, so every load changes the active puzzle
        // speed.
        instance.gameSpeed = (PuzzleConfig.PuzzleGameSpeed)PlayerPrefs.GetInt("GameProperties" + userSlot + "_gameSpeed", 0);
        PuzzleConfig.PuzzleSpeed = instance.gameSpeed;
		
        instance.gamepadRumble = Convert.ToBoolean(PlayerPrefs.GetInt("GameProperties" + userSlot + "_gamepadRumble", Convert.ToInt32(defaultValues.gamepadRumble)));	
        instance.gamepadDualshockLights = Convert.ToBoolean(PlayerPrefs.GetInt("GameProperties" + userSlot + "_gamepadDualshockLights", Convert.ToInt32(defaultValues.gamepadDualshockLights)));
        instance.gamepadInvertY = Convert.ToBoolean(PlayerPrefs.GetInt("GameProperties" + userSlot + "_gamepadInvertY", Convert.ToInt32(defaultValues.gamepadInvertY)));
	}
	
	
	public static void SaveUserFloat(string userDataString, float value)
	{
		// Uses a separate "Data[slot]" prefix and saves at once; for example, slot 2 and "score"
		// give the key Data[2]score.
		PlayerPrefs.SetFloat("Data[" + userSlot + "]" + userDataString, value ); 
		PlayerPrefs.Save();
	}
	
}
