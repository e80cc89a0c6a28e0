using UnityEngine;

/// <summary>
/// Componente para la gestión de los controles dentro del juego.
/// Implementa la gestión de los control para pantallas de resolución cambiante, estados idle, focused, disabled y active,
/// efectos de sonido para la interacción, etc.
/// 
/// Para el correcto autoposicionamiento del control no superponer el script sobre un control que no sea GUITexture
/// </summary>
/// 
[RequireComponent(typeof(GUITexture))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Base control")]
public class SELSAVIAGuiControlComponent : MonoBehaviour {
	/// <summary>
	/// Order matters: other code compares states, and initialState is stored by this enum.
	/// </summary>
	public enum ControlState{idle,over,active,disabled};
	
	//
	// Texturas
	//
	public Texture onIdleTexture;					//Textura por defecto
	public Texture onFocusTexture;					//Textura en estado focus
	public Texture onActiveTexture;					//Textura en estado active, cuando se pincha con el mouse
	public Texture onDisabledTexture;				//Textura en estado disabled
	
	public Color onIdleColor = new Color(0.5f,0.5f,0.5f,0.5F);	//Color para el estado idle
	public Color onFocusColor = new Color(0.5f,0.5f,0.5f,0.5F);	//Color para el estado focus
	public Color onActiveColor = new Color(0.5f,0.5f,0.5f,0.5F);	//Color para el estado active
	public Color onDisabledColor = new Color(0.5f,0.5f,0.5f,0.5F);	//Color para el estado disabled
	
	
	/// <summary>
	/// Each nonzero field is a fraction of the screen rather than pixels, such as x 0.5 for half
	/// the width. A zero field falls back to BaseSize scaled by height.
	/// </summary>
	public Rect PixelInsetPercentajeOverride;	//Este valor sirve para, en el caso que se cambie la propiedad insetPixels en porcentaje, mantengamos el valor en porcentaje (si es 0) o lo cambiamos a porcentaje (si es <> 0)
	
	/// <summary>
	/// All pixel sizes and positions designed at this height are scaled by Screen.height /
	/// BaseScreenHeight.
	/// </summary>
	public float BaseScreenHeight=768f;			//Resolución sobre la que se han diseñado las posiciones y tamaños de los controles
	
	public AudioSource onIdleSound;				//Sonido al pasar el control de estado disabled a idle
	public AudioSource onFocusSound;				//Sonido al focalizar el ratón sobre el control
	public AudioSource onActiveSound;			//Sonido al pincharlo con el ratón

	private GUITexture controlTexture;			//Textura del control
	
	public ControlState initialState;
	
	public bool AutomaticPosition=true;		//Opción para indicar que este control no se reposicionará automáticamente
	public bool canBeFocused=true;				//Opción para indicar que este control puede pasar a estado focused o no
	public bool visible=true;					//Si el control es visible o no. Para exclusión de menus u caixas que se mostren o no según le estado actual de juego
	
	
	private ControlState state;
	private bool wasMouseOver=false;
	private GameObject topParent;

	private Rect BaseSize;						//Tamaño base del control sobre el que se calcularán los nuevos tamaños
	private bool started=false;					//Conmutador para indicar que se ha inicializado o no el control
	
	
	public bool IsStarted{
		get{return started;}
	}
	
	/// <summary>
	/// Inicializa el control SELSAVIA_Control
	/// </summary>
	virtual public void Start(){
		// Other components call Start manually before Unity does, so it must run only once.
		if(started){return;}
		controlTexture = guiTexture;
		//
		// Inicializar los campos
		//
		topParent = transform.root.gameObject;
		// Captured once as the design-time rectangle. Every later resize scales from it, never
		// from the current inset, so repeated resizes do not compound.
		BaseSize=guiTexture.pixelInset;

		//
		// Establecer los estados iniciales
		//
		started=true;
		SetState(initialState);
		CalculateSize();
		//
		// Si el control no es visible, desactivar el control
		//
		if(!visible){
			// The whole object tree is switched off. OnEnable repeats this check if anything
			// enables it again.
			gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Cada vez que se activa el control, se debe recalcular los tamaños de todos los componentes
	/// </summary>
	public void OnEnable(){
		// The first enable comes before Start, when BaseSize is not captured yet, so it is
		// skipped.
		if(!started){return;}
		///
		/// Si el control no es visible, desactivarlo
		///
		if(!visible){
			gameObject.SetActiveRecursively(false);
			return;
		}
		///
		///Recalcular posición y color del control
		///
		CalculateSize();
		if(controlTexture!=null){
			SetState(initialState);
		}
	}
	
	/// <summary>
	/// Propiedad que devuelve el estado actual de este control
	/// </summary>
	public ControlState State{
		get {return state;}
		set {SetState(value);}
	}
	/// <summary>
	/// Indica que el control se coloque en estado active
	/// </summary>
	public void SetActivateState(){
		SetState(SELSAVIAGuiControlComponent.ControlState.active);
	}
	/// <summary>
	/// Indica que el control se coloque en estado disabled
	/// </summary>
	public void SetDisabledState(){
		SetState(SELSAVIAGuiControlComponent.ControlState.disabled);
	}
	/// <summary>
	/// Indica que el control se coloque en estado idle
	/// </summary>
	public void SetIdleState(){
		SetState(SELSAVIAGuiControlComponent.ControlState.idle);
	}
	/// <summary>
	/// Indica que el control se coloque en estado over
	/// </summary>
	public void SetOverState(){
		SetState(SELSAVIAGuiControlComponent.ControlState.over);
	}
	
	/// <summary>
	/// Devuelve el color de fondo del control
	/// </summary>
	/// <returns>Color de la textura del control</returns>
	public Color GetTextureColor(){
		switch(state){
			case ControlState.idle:
				return onIdleColor;
			case ControlState.over:
				return onFocusColor;
			case ControlState.disabled:
				return onDisabledColor;
			case ControlState.active:
				return onActiveColor;
			default:
				return onIdleColor;
		}
	}
	/// <summary>
	/// Actualiza el color de la textura del control
	/// </summary>
	private void UpdateTextureColor(){
		controlTexture.color=GetTextureColor();
	}
	
	
	/// <summary>
	/// Cambia el estado del control
	/// </summary>
	/// <param name="newState"></param>
	private void SetState(ControlState newState){
		if(!started){return;}
		// Setting the same state again does nothing, so sounds and focus broadcasts are not
		// repeated.
		if(newState==state){return;}
		
		ControlState lastState=state;
		state=newState;
		
		switch(state){
			case ControlState.idle:
			//
			// Establecer la textura
			//
				if(onIdleTexture!=null){
					controlTexture.texture=onIdleTexture;
				}
			//
			// Color
			//
				UpdateTextureColor();
			//
			// Efecto de sonido
			//
				if(onIdleSound!=null && lastState==ControlState.disabled){
					onIdleSound.Play();
				}				
				break;
			case ControlState.over:
			//
			// Establecer la textura
			//
				if(onFocusTexture!=null){
					controlTexture.texture=onFocusTexture;
				}
			//
			// Color
			//
				UpdateTextureColor();
			//
			// Efecto de sonido
			//
				if(onFocusSound!=null && lastState==ControlState.idle){
					onFocusSound.Play();
				}
				// Tells every control under the same root to drop its hover, so only one control
				// is shown focused at a time.
				if(canBeFocused){
					topParent.BroadcastMessage("OnFocusedControl" , this,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case ControlState.disabled:
			//
			// Establecer la textura
			//
				if(onDisabledTexture!=null){
					controlTexture.texture=onDisabledTexture;
				}
			//
			// Color
			//
				UpdateTextureColor();
				break;
			case ControlState.active:
			//
			// Establecer la textura
			//
				if(onActiveTexture!=null){
					controlTexture.texture=onActiveTexture;
				}
			//
			// Color
			//
				UpdateTextureColor();
			//
			// Efecto de sonido
			//
				if(onActiveSound!=null && lastState!=ControlState.active){
					onActiveSound.Play();
				}
				break;
		}
	}
	
	/// <summary>
	/// Comprueba el estado de la captura del mouse sobre el control GUITexture al que está asociado
	/// </summary>
	public void Update(){
		switch(state){
			case ControlState.idle:
				// wasMouseOver stops the control from coming straight back to over after another
				// control's focus broadcast set it idle while the mouse was still on it.
				if(canBeFocused){
					if (controlTexture.HitTest(Input.mousePosition) && !wasMouseOver) {
						//Cambair a estado focused
						SetState(ControlState.over);
						wasMouseOver=true;
					}else if(!controlTexture.HitTest(Input.mousePosition)){
						wasMouseOver=false;
					}
				}
				break;
			case ControlState.over:
				if(canBeFocused){
					if (!controlTexture.HitTest(Input.mousePosition) && wasMouseOver) {
							//Cambiar a estado Idle
							wasMouseOver=false;
							SetState(ControlState.idle);
					}else if(controlTexture.HitTest(Input.mousePosition)){
						wasMouseOver=true;
					}
				}
				break;
			case ControlState.active:
				// Active falls back to idle only when the mouse leaves. It stays active while the
				// mouse remains over the control.
				if(!controlTexture.HitTest(Input.mousePosition)){
					wasMouseOver=false;
					//Cambiar a estado Idle
					SetState(ControlState.idle);
				}
				break;
		}
	}
	
	/// <summary>
	/// Cambiar el estado de este control a idle, si lo hubiera enfocado y no fuera él el que lanza el evento
	/// </summary>
	/// <param name="focusedControl">Control que ha sido puesto a estado focused</param>
	private void OnFocusedControl(SELSAVIAGuiControlComponent focusedControl){
		// Ignores its own broadcast, and leaves disabled controls disabled.
		if(focusedControl!=this && state!=ControlState.disabled){
			SetState(ControlState.idle);
		}
	}

	
	/// <summary>
	/// En caso de cambiar la resolución de la pantalla, calcular el nuevo tamaño del control en función de esta nueva resolución
	/// </summary>
	public void OnScreenResolutionChanged(){
		if(!started){
			// When not yet started, Start already sizes the control, so CalculateSize is not
			// called twice.
			Start();
		}else{
		CalculateSize();
		}
		
		// Lets sibling components such as the checkbox or label container reposition. It requires
		// a receiver, so Unity logs an error if none exists.
		SendMessage("ScreenResolutionChanged");
	}
	
	/// <summary>
	/// Calcular el tamaño de la imagen en función de la resolución de la pantalla actual
	/// </summary>
	public void CalculateSize() {
		controlTexture=guiTexture;
		
		float resolutionRatio = Screen.height / (BaseScreenHeight);
		// 0/0 is NaN when BaseScreenHeight is 0 and the screen height is 0. A nonzero height over
		// 0 gives Infinity, which this check does not catch.
		if (float.IsNaN (resolutionRatio)) {
			resolutionRatio =  Screen.height / (768F);
		}
		
		//Calcular el pixelInset en función de la resolución actual		
		Rect newPixelInset = controlTexture.pixelInset;
		
		///
		///Posición X. Si la propiedad PixelInsetPercentajeOverride.x<>0, usar esta, así recordarmos que el control es en tanto por ciento
		///
		if (PixelInsetPercentajeOverride.x!=0) {
			newPixelInset.x = PixelInsetPercentajeOverride.x * Screen.width;
		}else if(AutomaticPosition){
			newPixelInset.x = BaseSize.x * resolutionRatio;
		}

		///
		///Posición Y. Si la propiedad PixelInsetPercentajeOverride.y<>0, usar esta, así recordarmos que el control es en tanto por ciento
		///
		if (PixelInsetPercentajeOverride.y!=0) {
			newPixelInset.y = PixelInsetPercentajeOverride.y * Screen.height;
		}else if(AutomaticPosition){
			newPixelInset.y = BaseSize.y * resolutionRatio;
		}
		
		///
		///Ancho. Si la propiedad PixelInsetPercentajeOverride.width<>0, usar esta, así recordarmos que el control es en tanto por ciento
		///
		if (PixelInsetPercentajeOverride.width!=0) {
			newPixelInset.width=Screen.width*PixelInsetPercentajeOverride.width;
		}else{
			newPixelInset.width = BaseSize.width * resolutionRatio;
		}

		///
		///Alto. Si la propiedad PixelInsetPercentajeOverride.height<>0, usar esta, así recordarmos que el control es en tanto por ciento
		///
		if (PixelInsetPercentajeOverride.height!=0) {
			newPixelInset.height=Screen.height*PixelInsetPercentajeOverride.height;
		}else{
			newPixelInset.height = BaseSize.height * resolutionRatio;
		}
		
		controlTexture.pixelInset=newPixelInset;
	}
	
}
