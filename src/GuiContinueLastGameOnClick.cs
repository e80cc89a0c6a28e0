using UnityEngine;

/// <summary>
/// Script for the continue button
/// Looks at the preferences for the last played stage.
/// </summary>
[AddComponentMenu("Six Sides of the World/GUI/Behaviors/Continue Last Game On Click")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
public class GuiContinueLastGameOnClick : MonoBehaviour
{
	// Use this for initialization
	void OnEnable()
	{
		string lastLevel = LevelManager.GetLastPlayedStage();
		Debug.Log(lastLevel);
		// The button and its children are shown only when this save slot has a stored last stage.
		if (string.IsNullOrEmpty(lastLevel))
		{
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			gameObject.SetActiveRecursively(true);
		}
	}
	
	// On click to the button.
	void OnGUIClick()
	{
		// The stage is read again at click time rather than taken from OnEnable.
		LevelManager.LoadLevel(LevelManager.GetLastPlayedStage());
	}
}
