using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Language Selector Label")]
[RequireComponent(typeof(GUIText))]
public class SELSAVIAGuiLanguageSelectorLabel : MonoBehaviour {
	///
	///Esta clase permite que dentro de un GUIText, tengamos varios text de input para la selección de la lengua en diferentes posiciones
	///

	private int languageIndex;
	private LanguajeInfo[] languages;
	private GUIText textControl;
		
	private void OnEnable () {
		textControl=guiText;
		languages=SELSAVIA_Localization.Instance.Languages;
		SystemLanguage lang=SELSAVIA_Localization.Instance.GetGameLanguage();
		
		///
		///Buscar el índice de la lengua actual y mostrarlo por pantalla en textControl
		///
		
		languageIndex=0;
		// Assumes the current language is in the list. Otherwise the index runs past the end and
		// throws.
		while(languages[languageIndex].language!=lang){
			languageIndex++;
		}
		
		textControl.text=languages[languageIndex].Name;
		
	}
		
	///
	///Métodos públicos
	///
	
	/// <summary>
	/// Seleccionar la siguiente lengua de la lista y mostrarla por pantalla en textControl
	/// </summary>
	public void SelectNextLanguage(){
		// Wraps around in both directions, unlike the quality and resolution pickers.
		if(languageIndex==languages.Length-1){
			languageIndex=0;
		}else{
			languageIndex++;
		}
		textControl.text=languages[languageIndex].Name;
	}

	/// <summary>
	/// Seleccionar la anterior lengua de la lista y mostrarla por pantalla en textControl
	/// </summary>
	public void SelectPreviousLanguage(){
		if(languageIndex==0){
			languageIndex=languages.Length-1;
		}else{
			languageIndex--;
		}
		textControl.text=languages[languageIndex].Name;
	}
		
	/// <summary>
    /// Lengua seleccionada actualmente
    /// </summary>
	/// <value>The selected language.</value>
	public SystemLanguage SelectedLanguage{
		get{
			// Only a selection. Applying the language is up to the caller.
			return languages[languageIndex].language;
		}
	}
}
