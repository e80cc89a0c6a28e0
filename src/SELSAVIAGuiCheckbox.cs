using UnityEngine;

/// <summary>
/// Implementa un control de tipo CheckBox o Checkbutton.
/// Muestra el interruptor marcado o no según el valor de la variable isChecked y el estado del control.
/// El cambio de isChecked se deberá hacer externamente, ya que este control tiene de comportamiento
/// el ser clicable y notificar el click cada vez que se haga click sobre él.
/// </summary>
/// 
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[RequireComponent(typeof(GUITexture))]
[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Check box")]
public class SELSAVIAGuiCheckbox : MonoBehaviour {

	
	public GUIText textControl;			//Control de texto con la descripcion para el control
	public Vector2 textPosition;		//Posición de la descripción
	public GUITexture checkBox;			//Texture para la checkbox
	public Vector2 checkBoxPosition;	//Posición de la checkbox
	
	public Texture uncheckedTexture;		//Textura con el interruptor para señalar el no uso de la opción
	public Texture uncheckedOverTexture;	//Textura con el interruptor para señalar el no uso de la opción con el mouse encima
	public Texture uncheckedActiveTexture;	//Textura con el interruptor para señalar el no uso de la opción con el mouse activo
	public Texture checkedTexture;			//Textura del interruptor para señalar el uso de la opción
	public Texture checkedOverTexture;		//Textura del interruptor para señalar el uso de la opción con el mouse encima
	public Texture checkedActiveTexture;	//Textura del interruptor para señalar el uso de la opción con el mouse activo
	public Texture disabledTexture;			//Textura del interruptor en estado disabled
	
	public Material textIdleMaterial;	//Material para el texto en estado idle
	public Material textOverMaterial;	//Material para el texto en estado over
	public Material textActiveMaterial;	//Material para el texto en estado active
	public Material textDisabledMaterial;	//Material para el texto en estado disabled
	
	public bool isChecked=false;		//Variable que almacena el estado del checkbox. True si se ha marcado, false si no
	private bool wasChecked=false;
	private bool justEnabled=false;
	
	private SELSAVIAGuiControlComponent control;	//Componente de control, para su gestión automatica de estados idle, focus, active, ...
	private SELSAVIAGuiClickComponent clickControl;	//Componente de click, para lanzar el click sobre el control
	private GUITexture controlTexture; //Textura del control
	
	
	void Start () {
		// Control may not have run its own Start yet, since Unity does not order Start calls
		// across components, and positions below depend on its initialised state, so it is started
		// here first.
		control=(SELSAVIAGuiControlComponent)GetComponent(typeof(SELSAVIAGuiControlComponent));
		clickControl=(SELSAVIAGuiClickComponent)GetComponent(typeof(SELSAVIAGuiClickComponent));
		if(!control.IsStarted){
			control.Start();
		}
		UpdateContentPosition();		
	}

	/// <summary>
	/// Reached through SendMessage from SELSAVIAGuiControlComponent.OnScreenResolutionChanged after
	/// the control has resized, so the offsets read the new pixelInset.
	/// </summary>
	void ScreenResolutionChanged(){
		UpdateContentPosition();
	}

	
	public void UpdateContentPosition(){
		controlTexture=guiTexture;
		float screenProportion;
		try{
			// Screen.height is an int and BaseScreenHeight a float, so this is float division:
			// 1080 / 768 gives 1.40625. A missing control throws here and falls back to a scale of
			// 1.
			screenProportion = Screen.height / control.BaseScreenHeight;
		}catch{
			screenProportion=1;
		}
		//
		//Control de texto
		//
		if(textControl!=null){
			// Offsets are relative to the control's bottom-left corner and scaled like it. With
			// inset x 100, textPosition.x 20 and scale 1.5, text x is 130.
			float textX= (controlTexture.pixelInset.x + textPosition.x * screenProportion);
			float textY=(controlTexture.pixelInset.y + textPosition.y * screenProportion);
			
			textControl.pixelOffset=new Vector2(textX,textY);
			//Actualizar el texto		
			SELSAVIAGuiLabel label=textControl.GetComponent<SELSAVIAGuiLabel>();
			// The label resizes its font for the new resolution here, because it does not receive
			// the control's message unless it sits on the same object.
			if(label!=null){
				label.ScreenResolutionChanged();
			}
		}
		//
		// Control
		//
		if(checkBox!=null){
			Rect checkRect=checkBox.pixelInset;
			checkRect.x = (controlTexture.pixelInset.x + checkBoxPosition.x * screenProportion);
			checkRect.y = (controlTexture.pixelInset.y + checkBoxPosition.y * screenProportion);
			checkBox.pixelInset=checkRect;
		}

	}

	
	void Update () {
		// Picks the look from the state together with isChecked. Assignments are guarded so the
		// texture and material are only set when they differ.
		switch(control.State){
		case SELSAVIAGuiControlComponent.ControlState.idle:
			if(isChecked && checkBox.texture!=checkedTexture){
				checkBox.texture=checkedTexture;
			}
			if(!isChecked && checkBox.texture!=uncheckedTexture){
				checkBox.texture=uncheckedTexture;
			}
			// A null material for a state leaves whatever material the text already has.
			if(textIdleMaterial!=null && textControl.material!=textIdleMaterial){
				textControl.material=textIdleMaterial;
			}
			break;
		case SELSAVIAGuiControlComponent.ControlState.over:
			if(isChecked && checkBox.texture!=checkedOverTexture){
				checkBox.texture=checkedOverTexture;
			}
			if(!isChecked && checkBox.texture!=uncheckedOverTexture){
				checkBox.texture=uncheckedOverTexture;
			}
			if(textOverMaterial!=null && textControl.material!=textOverMaterial){
				textControl.material=textOverMaterial;
			}
			break;
		case SELSAVIAGuiControlComponent.ControlState.active:
			if(isChecked && checkBox.texture!=checkedActiveTexture){
				checkBox.texture=checkedActiveTexture;
			}
			if(!isChecked && checkBox.texture!=uncheckedActiveTexture){
				checkBox.texture=uncheckedActiveTexture;
			}
			if(textActiveMaterial!=null && textControl.material!=textActiveMaterial){
				textControl.material=textActiveMaterial;
			}
			break;
		case SELSAVIAGuiControlComponent.ControlState.disabled:
			// Disabled shows the same texture whether or not the box is checked.
			if(checkBox.texture!=disabledTexture){
				checkBox.texture=disabledTexture;
			}
			if(textDisabledMaterial!=null && textControl.material!=textDisabledMaterial){
				textControl.material=textDisabledMaterial;
			}
			break;
		}
		
		// Only fires on the frame the button goes down, and not while a click is still being
		// delivered. isChecked is not toggled here; OnGUIClick receivers must change it.
		if (controlTexture.HitTest(Input.mousePosition)) {
			if(Input.GetMouseButtonDown(0) && 
				control.State!=SELSAVIAGuiControlComponent.ControlState.disabled && 
				!clickControl.IsClickActive){			
				//Cambiar el estado del control a Active, para que aparezca en pantalla la textura correspondiente a este estado
				control.State=SELSAVIAGuiControlComponent.ControlState.active;
				//Hacer el Click
				clickControl.DoClick();
			}
		}
	}
}
