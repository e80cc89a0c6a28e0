using UnityEngine;

/// <summary>
/// Permite utilizar un control como Slider.
/// Asume que la imagen del control será una mediante la cual se hace el cambio de valores. El círculo o barra que hay que pinchar para hacer el cambio no debe estar incluido en esta imagen, si no que hay que establecer una nueva imagen para ella.
/// </summary>
[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Slider")]
public class SELSAVIAGuiSlider : MonoBehaviour {
	public enum Orientation {Vertical, Horizontal};
	
	/// <summary>
	/// Posición mínima que puede alcanzar la barra o las barras, en pixeles
	/// </summary>
	public float minValue;
	/// <summary>
	/// Posición máxima que puede alcanzar la barra o círculo, en pixeles
	/// </summary>
	public float maxValue;
	/// <summary>
	/// Posición y valor actual de la posición
	/// </summary>
	public float currentValue;
	/// <summary>
	/// Valor para el incremento o no de cantidades por pixel. Fijo de momento
	/// </summary>
	public float valueStep;
	/// <summary>
	/// Orientación del control
	/// </summary>
	public Orientation orientation;
	/// <summary>
	/// Indicar el espacio entre el eje de la imagen principal y la del círculo o barra
	/// </summary>
	public float ThumbOffset;
	/// <summary>
	/// Control GUI que representa el Thumb o barra del control
	/// </summary>
	public SELSAVIAGuiControlComponent thumbControl;
	
	private SELSAVIAGuiControlComponent control;	//Componente de control asociado
	private SELSAVIAGuiClickComponent clickControl;	//Componente de control de click, para poder acceder respectivamente al método Click
	private GUITexture controlTexture;			//Control contenedor
	private float lastValue;
	
	private bool justEnabled=false;
	
	void Start () {
		control=GetComponent<SELSAVIAGuiControlComponent>();
		controlTexture=guiTexture;
		clickControl=GetComponent<SELSAVIAGuiClickComponent>();
	}
	
	/// <summary>
	/// Gestión especial de OnEnable. Marcar este control como recién activado.
	/// </summary>
	void OnEnable(){
		justEnabled=true;
	}
	
	/// <summary>
	/// Gestión del Thumb y del control.
	/// </summary>
	void Update(){
		///
		///Si está justEnabled, actualizar lastValue con el currentValue para no usar valor que no corresponde cuando se comprueban posibles cambios
		/// de valor entre current (puede ser inicial) y last (puede ser heredado).
		///
		if(justEnabled){
			// After a re-enable, the slider adopts whatever currentValue was set meanwhile, for
			// example by the volume component, so that value is not treated as a user change and
			// no click fires.
			lastValue=currentValue;
			justEnabled=false;
		}
		///
		/// Posición y Tamaño del control en pantalla
		///
		Rect originalScreen=controlTexture.GetScreenRect();
		///
		/// Capturar los pinchados con el mouse
		///
		bool dragged=false;
		if(controlTexture.HitTest(Input.mousePosition) && Input.GetMouseButton(0) && 
			control.State!=SELSAVIAGuiControlComponent.ControlState.disabled){
			dragged=true;
			Rect screen=controlTexture.GetScreenRect();
			float mouseX=Input.mousePosition.x-screen.x;
			float mouseY=Input.mousePosition.y-screen.y;
			if(orientation==Orientation.Horizontal){
				// The value is the distance from the left edge of the control mapped onto the
				// range width, starting at minValue. A width of 200 with range 0..1 gives 0.25 at
				// pixel 50.
				currentValue=minValue+mouseX*(maxValue-minValue)/screen.width;
			}else{
				currentValue=minValue+mouseY*(maxValue-minValue)/screen.height;
			}
		}
		///
		/// Valor tratado para aplicar los ajustes correspondientes, si es que tiene alguno definido, si no continua éste
		///
		float modvalue=valueStep!=0 ? currentValue%valueStep : 0;
		if(modvalue!=0){
			if(modvalue>valueStep/2){
				currentValue+=(valueStep-modvalue);
			}else{
				currentValue-=modvalue;
			}
		}
		///
		/// Gestión de cambios y posibles ejecuciones de el método OnGUIClick
		///
		if(lastValue!=currentValue){
			if(!clickControl.IsClickActive){
				// Cambiar el estado del control a Active, para que aparezca en pantalla la textura correspondiente a este estado.
				// Solo al arrastrar con el mouse: un paso del mando mantiene el control resaltado.
				if(dragged){
					control.State=SELSAVIAGuiControlComponent.ControlState.active;
				}

				//
				// Hacer el click
				//
				clickControl.DoClick();
			}
		}
		lastValue=currentValue;
			
		///
		/// Ajustar la posición y tamaño del Thumb en función del control principal y la orientación del slider
		///
		Rect thumbScreen=thumbControl.guiTexture.pixelInset;
		
		if(orientation==Orientation.Horizontal){
			// Maps the value back to pixels and centres the thumb on it: value 0.5 on a 200 px bar
			// with range 1 gives 100 minus half the thumb width, plus the bar's inset x.
			thumbScreen.x=((currentValue-minValue)/((maxValue-minValue)/originalScreen.width))-thumbScreen.width/2+controlTexture.pixelInset.x;
			// The cross-axis offset is in design pixels, scaled like the rest of the GUI.
			thumbScreen.y=Screen.height/control.BaseScreenHeight*ThumbOffset+controlTexture.pixelInset.y;
		}else{
			thumbScreen.x=Screen.height/control.BaseScreenHeight*ThumbOffset+controlTexture.pixelInset.x;
			thumbScreen.y=((currentValue-minValue)/((maxValue-minValue)/originalScreen.height))-thumbScreen.height/2+controlTexture.pixelInset.y;
		}
		
		thumbControl.guiTexture.pixelInset=thumbScreen;
		
		// The thumb mirrors the bar's state so both show the same look.
		if(thumbControl.State!=control.State){
			thumbControl.State=control.State;
		}
	}	
}
