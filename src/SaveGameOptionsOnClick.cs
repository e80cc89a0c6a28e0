/*
 * On click, copies each linked option that is set (language, mouse sensitivity, invert camera Y,
 * puzzle speed) into the game's settings, then saves the user preferences once. Unlinked options
 * are skipped, but the save still runs.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Save Game Options On Click")]
public class SaveGameOptionsOnClick : MonoBehaviour
{
	public SELSAVIAGuiLanguageSelectorLabel languageSelector;
	public SELSAVIAGuiSlider mouseSensitivitySlider;
	public SELSAVIAGuiCheckbox invertCameraYToggle;
	public SELSAVIAGuiPuzzleSpeedSelectorLabel puzzleSpeedLabel;

	
	void OnGUIClick()
	{		
		if(languageSelector!=null)
		{
			SELSAVIA_Localization.Instance.SetGameLanguage(languageSelector.SelectedLanguage);
		}
		
		if(mouseSensitivitySlider!=null)
		{
			SELSAVIAGameProperties.Instance.mouseSensitivity = mouseSensitivitySlider.currentValue;
		}
		
		if (invertCameraYToggle != null)
		{
			SELSAVIAGameProperties.Instance.invertCameraY = invertCameraYToggle.isChecked;
		}
		
		if (puzzleSpeedLabel!=null)
		{
			SELSAVIAGameProperties.Instance.gameSpeed = puzzleSpeedLabel.selectedSpeed;
			// The speed is written both to the stored preferences and to PuzzleConfig's static
			// setting.
			PuzzleConfig.PuzzleSpeed = puzzleSpeedLabel.selectedSpeed; 
		}
		
		SELSAVIAGameProperties.SaveUserPreferences();
	}
}
