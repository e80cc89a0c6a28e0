/*
 * Applies the resolution, full-screen and quality picks from three selectors on click, but only
 * when at least one of them differs from what is running. It then stores the picks in the game
 * properties singleton and saves the preferences. The applied flag hands off to the next Update,
 * which calls OnScreenResolutionChanged on every control component in the scene.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Apply Graphic Settings On click")]
public class SELSAVIAGuiApplyGraphicSettingsOnClick : MonoBehaviour 
{
	public SELSAVIAGuiGraphicQualitySelectorLabel qualitySelector;	
	public YesNoToggleLabel fullScreenSelector;	
	public SELSAVIAGuiResolutionSelector resolutionSelector;
	/// <summary>
	/// Set by a click that changed settings and cleared by the next Update. Unity applies
	/// SetResolution at the end of the frame, so the control refresh waits one frame.
	/// </summary>
	bool applied=false;
	int currentQuality;
	Resolution currentResolution;
	bool isFullScreen;
	
	
	void OnGUIClick()
	{
		currentQuality = QualitySettings.GetQualityLevel();
		// The game's own size: in a window, Screen.currentResolution is the desktop's.
		currentResolution.width = Screen.width;
		currentResolution.height = Screen.height;
		isFullScreen = Screen.fullScreen;
		// Example: running 1280x720 in a window and picking 1280x720 full screen differs only in
		// the flag, and that is enough to apply and save everything.
		if (currentResolution.width!=resolutionSelector.SelectedResolution.width ||
		currentResolution.height!=resolutionSelector.SelectedResolution.height ||
		currentQuality != qualitySelector.SelectedQuality||
		isFullScreen!=fullScreenSelector.Value)
		{
			Screen.SetResolution(resolutionSelector.SelectedResolution.width,resolutionSelector.SelectedResolution.height,fullScreenSelector.Value);
			QualitySettings.SetQualityLevel(qualitySelector.SelectedQuality);
			SELSAVIAGameProperties.Instance.gameResolutionHeight = resolutionSelector.SelectedResolution.height;
			SELSAVIAGameProperties.Instance.gameResolutionWidth = resolutionSelector.SelectedResolution.width;
			SELSAVIAGameProperties.Instance.isFullScreen = fullScreenSelector.Value;
			SELSAVIAGameProperties.Instance.graphicQualityLevel = qualitySelector.SelectedQuality;
			SELSAVIAGameProperties.SaveUserPreferences();
			applied = true;			
		}
	}
	void Update()
	{		
		if(applied)
		{
			UpdateGui();
			applied=false;
		}
	}

	void UpdateGui() 
	{		
		SELSAVIAGuiControlComponent[] allComponents = (SELSAVIAGuiControlComponent[])FindSceneObjectsOfType(typeof(SELSAVIAGuiControlComponent));
	
		if (allComponents!=null) 
		{
			for (int i=0;i<allComponents.Length;i++) 
			{
				allComponents[i].OnScreenResolutionChanged();
			}
		}
	}
}
