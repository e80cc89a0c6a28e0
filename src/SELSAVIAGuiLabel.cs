using UnityEngine;

/// <summary>
/// Implementación de las etiquetas de texto dentro del juego
/// </summary>
[RequireComponent(typeof(CYDGUITextComponent))]
[RequireComponent(typeof(GUIText))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Label")]
public class SELSAVIAGuiLabel : MonoBehaviour {
	public Color TextColor;						//Color por defecto para el texto
	public Font DynamicDesktopFont;				//Font para el desktop
	public int DesktopFontSize;					//Tamaño de fuente por defecto
	
	public float BaseScreenHeight=768f;			//Resolución sobre la que se han diseñado las posiciones y tamaños de los controles
	public bool AutoUpdateText=true;			//Opción para indicar que este componente se actualizará automáticamente con el texto que extraiga del componente CYDGUITextComponent
	
	private CYDGUITextComponent textComponent;	//Componente para la traducción automatica del texto de este control
	private GUIText text;						//Control de tipo GUIText al que pertenece este componente
	
	//
	// Tamaños de fuente
	//
	private int StartFontSize;					//Tamaño inicial de la fuente
	
	private bool started=false;					//Conmutador para evitar la repetición de la inicialización del control cuando se usa el OnEnable de este control

	//
	// Start
	//
	void Start () {
		// Translation source. Without it, repairText keeps whatever text the GUIText already has.
		textComponent=((CYDGUITextComponent)GetComponent(typeof(CYDGUITextComponent)));
		text=GetComponent<GUIText>();
		text.font=DynamicDesktopFont;
		// Kept as the design-height size, so each resize scales from it and never from the last
		// computed size.
		StartFontSize=DesktopFontSize;
		
		CalculateSize();
		
		if(AutoUpdateText){
			text.text=repairText();
		}
		// This sets the colour on the shared font material, so other texts using the same material
		// change too.
		text.material.color=TextColor;
	}
	
	private void OnEnable(){
		if(!started){return;}
		if(!AutoUpdateText){return;}
		text.text=repairText();
	}

	//
	// Update
	// Actualizar el texto a mostrar en pantalla si se produce un cambio de textos en el componente textComponent correspondiente.
	//
	void Update () {
		// repairText builds a new string on every call. The comparison is by value, so text is
		// only reassigned when the translation changes, for example after a language switch.
		if(text.text!=repairText() && AutoUpdateText){
			text.text=repairText();
		}
	}
	
	/// <summary>
	/// En caso de cambiar la resolución de la pantalla, calcular el nuevo tamaño del control en función de esta nueva resolución
	/// </summary>
	public void ScreenResolutionChanged(){
		CalculateSize();
	}
	
	///--------------------------------------------------------------------------
	///
	/// Funciones privadas
	///
	///--------------------------------------------------------------------------

	/// <summary>
	/// Reparar los textos que vendran con etiquetas para introducción de retornos de línea o tabulaciones
	/// </summary>
	/// <returns></returns>
	private string repairText(){
		if(textComponent==null){
			// No translation available yet: the current text is returned so Update sees no change.
			return text.text;
		}
		if(textComponent.Text==null){
			return text.text;
		}
		//Se comprueba si el texto tiene las marcas especiales que denotan que se debe hacer un retorno de línea
		//o insertar una tabulación en el texto actual.
		return textComponent.Text.Replace("<line>",System.Environment.NewLine).Replace("<tab>","\t");
		
	}

	/// <summary>
	/// Calcular el tamaño de la fuente en función de la resolución de la pantalla actual
	/// </summary>
	private void CalculateSize() {
				
		float resolutionRatio = Screen.height  / (BaseScreenHeight);
		///
		///En el caso que el control no sea un componente de tipo GUIText, no continuar
		///
		if(text==null){
			return;
		}
		///
		///Tamaño de la fuente
		///
		text.fontSize = (int)(StartFontSize * resolutionRatio);
	}

}
