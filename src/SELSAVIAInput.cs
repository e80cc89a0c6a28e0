/*
 * Lazily built singleton that maps named inputs to keys and axes. The constructor loads the Inputs
 * package from Resources, picks a profile name from the stored preference and the platform, and
 * caches that profile. Each query finds the name's index in the package template and reads the
 * profile input at the same index, so the profile's inputs must be in template order. Button
 * queries return false, and axis queries return 0, for unknown names or for an input of the other
 * kind.
 */
using System;
using UnityEngine;
public class SELSAVIAInput
{
	private static SELSAVIAInput instance = null;
	private SELSAVIAInputPackage package;
	private SELSAVIAInputProfile controlProfile;
	
	public static KeyCode CaptureKey()
	{
	    // Tries every KeyCode in enum order and returns the first one pressed this frame, logging
	    // it; with nothing pressed it returns KeyCode.None.
	    KeyCode[] theKeyCodes = (KeyCode[])Enum.GetValues(typeof(KeyCode));
 
        foreach (KeyCode aKeyCode in theKeyCodes)
        {
            // if any key is down then return that key
            if (Input.GetKeyDown(aKeyCode))
            {
                Debug.Log(aKeyCode);
                return aKeyCode;
            }
        }
 
        // if no key down then return none
        return KeyCode.None;
	}
	
	public static SELSAVIAInput Instance
	{
		get
		{
		    if (instance == null)
		    {
		       instance = new SELSAVIAInput();
		    }
		    return instance;
		}
	}  
	
	public bool getKeyDown(string buttonName)
	{
	    int inputIndex = Array.IndexOf(this.package.template.inputNames,buttonName);
	    if(inputIndex == -1)
	    {
	        return false;
	    }
	    // Axis inputs have no keys to test, so they never count as pressed.
	    if(this.controlProfile.inputs[inputIndex].isAxis == true)
	    {
	        return false;
	    }
	    // Either bound key going down triggers the button.
	    return (Input.GetKeyDown(this.controlProfile.inputs[inputIndex].primaryKey) || Input.GetKeyDown(this.controlProfile.inputs[inputIndex].secondaryKey));
	}
		
	public bool getKey(string buttonName)
	{
	    int inputIndex = Array.IndexOf(this.package.template.inputNames,buttonName);
	    if(inputIndex == -1)
	    {
	        return false;
	    }
	    if(this.controlProfile.inputs[inputIndex].isAxis == true)
	    {
	        return false;
	    }
	    return (Input.GetKey(this.controlProfile.inputs[inputIndex].primaryKey) || Input.GetKey(this.controlProfile.inputs[inputIndex].secondaryKey));
	}
	
	public bool getKeyUp(string buttonName)
	{
	    int inputIndex = Array.IndexOf(this.package.template.inputNames,buttonName);
	    if(inputIndex == -1)
	    {
	        return false;
	    }
	    if(this.controlProfile.inputs[inputIndex].isAxis == true)
	    {
	        return false;
	    }
	    return (Input.GetKeyUp(this.controlProfile.inputs[inputIndex].primaryKey) || Input.GetKeyUp(this.controlProfile.inputs[inputIndex].secondaryKey));
	}
	
	public float GetAxis(string axisName)
	{
	    int inputIndex = Array.IndexOf(this.package.template.inputNames,axisName);
	    if(inputIndex == -1)
	    {
	        return 0.0f;
	    }
	    if(this.controlProfile.inputs[inputIndex].isAxis == false)
	    {
	        return 0.0f;
	    }
	    
	    SELSAVIAInputValue.AxisType axisType;
	    float axisValue = Input.GetAxis(this.controlProfile.inputs[inputIndex].primaryAxisName);
	    // The secondary axis is read only when the primary reads exactly 0 and a secondary name is
	    // set; the sensitivity then follows the axis actually used.
	    if((axisValue == 0.0f) && (this.controlProfile.inputs[inputIndex].secondaryAxisName != string.Empty))
	    {
	        axisValue = Input.GetAxis(this.controlProfile.inputs[inputIndex].secondaryAxisName);
	        axisType = this.controlProfile.inputs[inputIndex].secondaryAxisType;
	    }
	    else
	    {
	        axisType = this.controlProfile.inputs[inputIndex].primaryAxisType;
	    }
	    
	    // MouseNoSensitivity and PadNoSensitivity match no case and pass through unscaled. For
	    // example, a primary of 0 and a secondary of 0.5 of type Mouse, with mouseSensitivity 2,
	    // give 1.0, or -1.0 with invertAxis.
	    switch(axisType)
	    {
	    case SELSAVIAInputValue.AxisType.Mouse:
	        axisValue *= SELSAVIAGameProperties.Instance.mouseSensitivity;
	        break;
	    case SELSAVIAInputValue.AxisType.PadLookHorizontal:
	        axisValue *= SELSAVIAGameProperties.Instance.lookStickHorizontalSensitivity;
	        break;
	    case SELSAVIAInputValue.AxisType.PadLookVertical:
	        axisValue *= SELSAVIAGameProperties.Instance.lookStickVerticalSensitivity;
	        break;
	    case SELSAVIAInputValue.AxisType.PadMove:
	        axisValue *= SELSAVIAGameProperties.Instance.moveStickSensitivity;
	        break;
	    }
	    
	    if(this.controlProfile.inputs[inputIndex].invertAxis == true)
	    {
	        axisValue = -axisValue;
	    }
	    return axisValue;
	}
	
	public void OnApplicationQuit()
	{
	    // As a plain class it receives no Unity messages, so this runs only when called; the next
	    // Instance access then rebuilds the object and reloads the package.
	    SELSAVIAInput.instance = null;
		Resources.UnloadUnusedAssets();
	}
	
	public string GetDefaultProfile()
	{
	    // With no stored preference, GetString returns the null default and the best profile for
	    // the platform is used.
	    string defaultProfile = PlayerPrefs.GetString("InputProfile",null);
	    if(defaultProfile == null)
	    {
	        return this.GetBestProfile();
	    }
	    
	    SELSAVIAInputProfile prof = this.package.GetProfile(defaultProfile);
	    if(prof == null)
	    {
	        return this.GetBestProfile();
	    }
	    
	    // A stored profile is kept only if it is flagged for the current Windows or macOS platform
	    // and, when it needs a joypad, one is connected; every other case falls back to
	    // GetBestProfile.
	    if(prof.isAvailableOnPC)
	    {
	        if((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.WindowsWebPlayer))
	        {
	            if(prof.needsJoypad && (Input.GetJoystickNames().Length == 0))
	            {
	                return this.GetBestProfile();
	            }
	            return defaultProfile;
	        }
	    }
	    
	    if(prof.isAvailableOnMac)
	    {
	        if((Application.platform == RuntimePlatform.OSXDashboardPlayer) || (Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.OSXPlayer) || (Application.platform == RuntimePlatform.OSXWebPlayer))
	        {
	            if(prof.needsJoypad && (Input.GetJoystickNames().Length == 0))
	            {
	                return this.GetBestProfile();
	            }
	            return defaultProfile;
	        }
	    }
	    
	    return GetBestProfile();
	}
	
	private string GetBestProfile()
	{
	    // Picks the keyboard or joypad default for Windows or macOS by whether any joystick is
	    // connected; other platforms get the PC default.
	    if((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.WindowsWebPlayer))
	    {
	        if(Input.GetJoystickNames().Length == 0)
	        {
	            return this.package.defaultPCprofile;
	        }
	        return this.package.defaultJoypadPCprofile;
	    }
	    if((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.OSXPlayer) || (Application.platform == RuntimePlatform.OSXDashboardPlayer) || (Application.platform == RuntimePlatform.OSXWebPlayer))
	    {
	        if(Input.GetJoystickNames().Length == 0)
	        {
	            return this.package.defaultMacprofile;
	        }
	        return this.package.defaultJoypadMacProfile;
	    }
	    return this.package.defaultPCprofile;
	}

	public SELSAVIAInputProfile Profile
	{
		get
		{
		    return this.controlProfile;
		}
	}
	
	public string[] InputNames
	{
		get
		{
		    // Returns the template's own array, not a copy.
		    return this.package.template.InputNames;
		}
	}
	
	private SELSAVIAInput()
	{
	    this.package = (SELSAVIAInputPackage)Resources.Load("Inputs");
	    string profileName = this.GetDefaultProfile();
	    this.controlProfile = this.package.GetProfile(profileName);
	    Debug.Log("Loaded input Profile: " + this.controlProfile.profileID);
	}
}
