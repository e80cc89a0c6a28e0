/*
 * On click, hands the configured level name to the level manager to load.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Load Level On Click")]
public class SELSAVIAGuiLoadLevelOnClick : MonoBehaviour
{
	/// <summary>
	/// Passed on as it is; an empty or wrong name is not checked here.
	/// </summary>
	public string LevelName;
	SELSAVIAGuiControlComponent control;
	
	void Start()
	{		
		control = GetComponent<SELSAVIAGuiControlComponent>();							
	}
	
	void OnGUIClick()
	{
		LevelManager.LoadLevel(LevelName);
	}
}
