/*
 * Mirrors three gamepad preferences between the shared game properties singleton and three yes/no
 * labels. The labels are filled from the stored values when the component starts or is re-enabled,
 * and the OnGUIClick handler copies them back and saves the user preferences.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Apply Gamepad Settings On click")]
public class SELSAVIAGuiApplyGamepadSettingsOnClick : MonoBehaviour
{
	public YesNoToggleLabel rumbleSelector;		
	public YesNoToggleLabel dualshockLightSelector;	
	public YesNoToggleLabel invertCameraY;	
	
	void Start()
	{	
		loadValues();
	}

	void OnEnable()
	{
		loadValues();
	}
	
	void loadValues()
	{
		rumbleSelector.Value = SELSAVIAGameProperties.Instance.gamepadRumble;
		dualshockLightSelector.Value = SELSAVIAGameProperties.Instance.gamepadDualshockLights;
		invertCameraY.Value = SELSAVIAGameProperties.Instance.gamepadInvertY;
	}
	
	void OnGUIClick()
	{
		SELSAVIAGameProperties.Instance.gamepadRumble = rumbleSelector.Value;
		SELSAVIAGameProperties.Instance.gamepadDualshockLights = dualshockLightSelector.Value;
		SELSAVIAGameProperties.Instance.gamepadInvertY = invertCameraY.Value;
		
		// Saving comes after all three fields are written, so one save stores them together.
		SELSAVIAGameProperties.SaveUserPreferences();
	}
	
	void Update()
	{
	}	
}
