using UnityEngine;

/// <summary>
/// Componente que permite la actualización de los controles GUITexture y GUIText asociados a este componente en caso de
/// producirse cambios en la resolución de trabajo
/// </summary>
[RequireComponent (typeof (SELSAVIAGuiControlComponent))]
[RequireComponent(typeof(GUITexture))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Label Container")]
public class SELSAVIAGuiLabelContainer : MonoBehaviour {
		
	///
	///Posición del texto, con respecto al control contenedor
	///
	public GUIText controlText;
	public Vector2 textPosition;
	
	private SELSAVIAGuiControlComponent control;		//Componente de control asociado
	private GUITexture controlTexture;			//Control contenedor
	
	//
	// Inicialización de este componente
	//
	void Start () {
		// Start on the control component may not have run yet, so it is forced before positions
		// are read.
		control=((SELSAVIAGuiControlComponent)GetComponent(typeof(SELSAVIAGuiControlComponent)));
		controlTexture=guiTexture;

		if(!control.IsStarted){
			control.Start();
		}
		UpdateContentPosition();		
	}
	
	/// <summary>
	/// Actualizar el texto en caso de cambiar la resolución de la pantalla
	/// </summary>
	void ScreenResolutionChanged(){
		UpdateContentPosition();
	}
	
	/// <summary>
	/// Actualizar la posición de los GUIControl asociados a esta textura en función del tamaño y posición de la
	/// textura contenedora
	/// </summary>
	public void UpdateContentPosition(){
		controlTexture=guiTexture;
		float screenProportion;
		try{
			// Same float scale as the control, with 1 if control is missing.
			screenProportion = Screen.height / control.BaseScreenHeight;
		}catch{
			screenProportion=1;
		}
		//
		// Control de texto
		//
		if(controlText!=null){
			// Text offset equals the container's inset corner plus textPosition scaled to the
			// screen.
			float textX= (controlTexture.pixelInset.x + textPosition.x * screenProportion);
			float textY=(controlTexture.pixelInset.y + textPosition.y * screenProportion);
			
			controlText.pixelOffset=new Vector2(textX,textY);
			//Actualizar el texto		
			SELSAVIAGuiLabel label=controlText.GetComponent<SELSAVIAGuiLabel>();
			if(label!=null){
				label.ScreenResolutionChanged();
			}
		}
	}

}
