/*
 * Fills a UI Text with entry TextID from translationFile, which is loaded in Start. The text is
 * refreshed on each later enable, so a changed language appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGuiLabelText : MonoBehaviour {

	[HideInInspector]
	public string translationFile = string.Empty;
	[HideInInspector]
	public int TextID ;
	
	public Text targetText;

	private string translatedString;
	private bool started;

	private void Start () {
		init ();
	}

	private void init(){
		SELSAVIA_Localization.Instance.LoadTranslationFile(translationFile);
		OnLanguageChanged ();
		started = true;
	}
	
	private void OnEnable(){
		// On first activation OnEnable runs before Start, when the file is not yet loaded.
		if (!started) {
			return;
		}
		OnLanguageChanged();
	}

	private void OnLanguageChanged(){
		targetText.text = SELSAVIA_Localization.Instance.GetString (translationFile, TextID);
	}

	public void EditorTest(SystemLanguage language){
		SELSAVIA_Localization.Instance.SetGameLanguage(language);
		targetText.text = SELSAVIA_Localization.Instance.GetString (translationFile, TextID);
	}

}
