using UnityEngine;

/// <summary>
/// Componente para GUI que gestiona lel control GUIText, es muy útil a la hora de trabajar para aplicaciones
/// multilenguaje
/// Emplea los ficheros xml definidos para realizar las traducciones
/// </summary>
[AddComponentMenu("SELSAVIA Game Tools/GUI/Components/Text Component")]
public class CYDGUITextComponent : MonoBehaviour {
	[HideInInspector]
	public int TextID;						//ID del texto a mostrar para la traducción
	[HideInInspector]
	public string translationFile=string.Empty;		//Almacena el nombre del fichero XML de traducciones a emplear en cada componente actual
	private string translatedString;		//Almacén del texto a mostrar y que ha sido traducido.
	
	private bool started=false;				//Conmutador para evitar la repetición de la inicialización del control cuando se usa el OnEnable de este control
			
	///
	/// Funciones privadas
	///
	private void Start () {
		// Loads the translation file before the first lookup.
		init();
	}
	/// <summary>
	/// Función privada de inicialización del objeto
	/// </summary>
	private void init(){
		
		//Interconectar con el control de idiomas
		SELSAVIA_Localization.Instance.LoadTranslationFile(translationFile);
		//Cargar el texto con la traducción correspondiente
		OnLanguageChanged();
		
		started=true;
	}
	
	private void OnEnable(){
		// The text is fetched again on every enable, so a language chosen while hidden shows up.
		if(!started){return;}
		//Cargar el texto con la traducción correspondiente
		OnLanguageChanged();
	}
	
	/// <summary>
	/// Gestionar el cambio de idioma de la aplicación
	/// </summary>
	private void OnLanguageChanged(){
		translatedString=SELSAVIA_Localization.Instance.GetString(translationFile,TextID);
	}

	///
	///Esta parte actúa de control automático del componente GUIText asociado a este componenteCYDGUITextComponent
	///
	/// <summary>
	/// Devolver el texto traducido del texto
	/// </summary>
	public string Text{
		get{
			// Text may be read by another component before this Start runs, so initialisation
			// happens on first access.
			if(!started){
				init();
			}
			return translatedString;
		}
	}
	
	/// <summary>
	/// Funcion de test de lengua, para utilizar desde el editor de Unity3D y poder ver el texto que aparecerá
	/// en cada momento según los valores que se les de a la lengua
	/// </summary>
	/// <param name="language"></param>
	public void EditorTest(SystemLanguage language){
		// Changes the game language globally, not just for this component.
		SELSAVIA_Localization.Instance.SetGameLanguage(language);
	
		translatedString=SELSAVIA_Localization.Instance.GetString(translationFile,TextID);

	}

}
