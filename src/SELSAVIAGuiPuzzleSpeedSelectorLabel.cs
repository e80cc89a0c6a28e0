using UnityEngine;

/// <summary>
/// Esta clase permite que dentro de un GUIText, tengamos varios text para la selección de la velocidad del juego de forma fácil,
/// en diferentes posiciones y con información de forma clara
/// </summary>
[RequireComponent(typeof(GUIText))]
public class SELSAVIAGuiPuzzleSpeedSelectorLabel : MonoBehaviour {
	
	private PuzzleConfig.PuzzleGameSpeed currentSpeed;
	private GUIText textControl;
	
	public CYDGUITextComponent normalText;		//Texto de la velocidad normal.
	public CYDGUITextComponent slowText;
	public CYDGUITextComponent verySlowText;
	public CYDGUITextComponent superSlowText;
	
	
	private void OnEnable () {
		textControl=guiText;
		// Reloaded from game properties on each enable, so unapplied choices are dropped.
		currentSpeed=SELSAVIAGameProperties.Instance.gameSpeed;	
		UpdateText();
		
	}
	
	private void UpdateText(){
		// A speed outside the four cases leaves the text unchanged.
		switch(currentSpeed){
		case PuzzleConfig.PuzzleGameSpeed.normal:
			textControl.text=normalText.Text;
			break;
		case PuzzleConfig.PuzzleGameSpeed.slow:
			textControl.text=slowText.Text;
			break;
		case PuzzleConfig.PuzzleGameSpeed.verySlow:
			textControl.text=verySlowText.Text;
			break;
		case PuzzleConfig.PuzzleGameSpeed.superSlow:
			textControl.text=superSlowText.Text;
			break;
		}
	}
		
	///
	///Métodos públicos
	///
	
	/// <summary>
	/// Seleccionar la siguiente velocidad.
	/// </summary>
	public void SelectNextSpeed(){
		if(currentSpeed!=PuzzleConfig.PuzzleGameSpeed.superSlow){
			// Relies on the enum order running from normal to superSlow with consecutive values.
			currentSpeed=currentSpeed+1;
		}
		
		UpdateText();
	}

	/// <summary>
	/// Seleccionar la anterior velocidad.
	/// </summary>
	public void SelectPreviousSpeed(){
		if(currentSpeed!=PuzzleConfig.PuzzleGameSpeed.normal){
			currentSpeed=currentSpeed-1;
		}
		UpdateText();
	}
		
	/// <summary>
    /// Velocidad seleccionada actualmente
    /// </summary>
	/// <value>The selected speed.</value>
	public PuzzleConfig.PuzzleGameSpeed selectedSpeed{
		get{
			return currentSpeed;
		}
	}
}
