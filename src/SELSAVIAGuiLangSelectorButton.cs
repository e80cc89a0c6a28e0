/*
 * Click handler that asks the linked language label for its next language when selectNextLanguage
 * is set, or for its previous one otherwise.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Behaviors/Language Selector button")]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
public class SELSAVIAGuiLangSelectorButton : MonoBehaviour
{
	public bool selectNextLanguage = false;
	public SELSAVIAGuiLanguageSelectorLabel languageLabel; 

	void OnGUIClick()
	{
		if(selectNextLanguage)
			languageLabel.SelectNextLanguage();
		else
			languageLabel.SelectPreviousLanguage();
	}
}
