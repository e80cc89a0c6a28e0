using UnityEngine;

[RequireComponent(typeof(GUIText))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Screen Resolution Selector")]
public class SELSAVIAGuiResolutionSelector : MonoBehaviour {

	///
	///Esta clase permite que dentro de un GUIText, tengamos la selección de la resolución de pantalla
	///

	private Resolution[] resolutions;
	private int resolutionIndex;
	private GUIText textControl;
		
	private void OnEnable () {
		textControl=guiText;
		// Reread on every enable. If the list is empty, UpdateText below throws on index 0.
		resolutions=Screen.resolutions;
		///
		///Cargar la resolución actual
		///
		Resolution current=new Resolution();
		current.height=Screen.height;
		current.width=Screen.width;
		
		//Buscar el índice de la resolución actual y mostrarla por pantalla en textControl
		bool found=false;
		resolutionIndex=0;
		while(!found && resolutionIndex<resolutions.Length){
			if(resolutions[resolutionIndex].width==current.width && resolutions[resolutionIndex].height==current.height){
				found=true;
			}else{
				resolutionIndex++;
			}
		}
		// If the current size is not in the list, the first entry is shown.
		if(!found){
			resolutionIndex=0;
		}
		
		
		UpdateText();
	}
		
	///
	///Métodos públicos
	///
	
	private void UpdateText(){
		textControl.text=resolutions[resolutionIndex].width+" x "+resolutions[resolutionIndex].height;
	}
	
	/// <summary>
	/// Seleccionar la siguiente resolución.
	/// </summary>
	public void SelectNextResolution(){
		// Clamps at the ends rather than wrapping.
		if(resolutionIndex==resolutions.Length-1){return;}
		resolutionIndex++;
		UpdateText();
	}

	/// <summary>
	/// Seleccionar la anterior resolución de la lista.
	/// </summary>
	public void SelectPreviousResolution(){
		if(resolutionIndex==0){return;}
		resolutionIndex--;
		UpdateText();
	}
		
	/// <summary>
    /// Resolución seleccionada actualmente
    /// </summary>
	/// <value>The selected resolution.</value>
	public Resolution SelectedResolution{
		get{
			// Only the selection. Nothing here applies it to the screen.
			return resolutions[resolutionIndex];
		}
	}
}
