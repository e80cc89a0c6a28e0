using UnityEngine;

/// <summary>
/// Selsavia Gui button works on top of a GUITexture component. It use the native
/// capabilities of GUITexture to draw it self, and use the GUIText component
/// to draw the texts (if any). 
/// 
/// Usage:
/// 	Attach this script to a gameobject. The script will configure all missing compenents
/// 	need to perfoms its task. 
/// 
/// For correct positioning the button must has configured a reference resolution height. 
/// the positions of the button and its texts are configured in relation to this resolution.
/// if the screen resolution is bigger than the reference the button will be positioned properly
/// but the image can be stretched. In this case the image will be pixel perfect if you use a
/// matching resolution of the texture height. 
/// </summary>

[RequireComponent(typeof(GUITexture))]
[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[RequireComponent(typeof(SELSAVIAGuiControlComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Button")]
public class SELSAVIAGuiButton : MonoBehaviour
{
	/// <summary>
	/// When set, the gamepad "GUI OK" button clicks this button whatever it highlights, so only the
	/// menu's confirm button should set it.
	/// </summary>
	public bool gamepadApplyButton;
	public GUIText controlText; //text label	
	public Material IdleTextMaterial; 
	public Material OverTextMaterial;
	public Material ActiveTextMaterial;
	public Material DisabledTextMaterial;	
	public Color DynamicIdleTextColor; 
	public Color DynamicOverTextColor;
	public Color DynamicActiveTextColor;
	public Color DynamicDisabledTextColor;
	public Vector2 textPosition;
	public GUITexture buttonImage;
	public Texture IdleButtonTexture;
	public Texture OverButtonTexture;
	public Texture ActiveButtonTexture;
	public Texture DisabledButtonTexture;	
	public Vector2 imagePosition;
		
	SELSAVIAGuiControlComponent control; //button state and logic manager
	SELSAVIAGuiClickComponent clickControl; //button click dealer, used to set the behavior of the button
	GUITexture controlTexture;
	
	//use this for initialization
	void Start () 
	{					
		// Gets the components required by the attributes above, so they are never missing here.
		control = (SELSAVIAGuiControlComponent)GetComponent(typeof(SELSAVIAGuiControlComponent));
		clickControl = (SELSAVIAGuiClickComponent)GetComponent(typeof(SELSAVIAGuiClickComponent));			
		controlTexture = guiTexture;
		
		// The control component is started here if its own Start has not run yet, since
		// positioning below reads its BaseScreenHeight.
		if (!control.IsStarted)
			control.Start();
		
		UpdateContentPosition();	
	}
	
	void ScreenResolutionChanged()
	{
		UpdateContentPosition();
	}
	
	/// <summary>
	/// Places the text and image relative to the button texture, scaling their offsets by screen
	/// height over BaseScreenHeight.
	/// </summary>
	public void UpdateContentPosition()
	{
		controlTexture = guiTexture;
		
		float resolutionRatio;
		
		try
		{
			// Example: a 1080-pixel screen with BaseScreenHeight 720 gives 1.5, so a text offset
			// of 20 becomes 30 pixels.
			resolutionRatio = Screen.height / control.BaseScreenHeight;
		}
		catch
		{
			resolutionRatio = 1.0f;
		}
				
		//set the position and size of the text
		if(controlText!=null)
		{			
			float newGuiTextX = controlTexture.pixelInset.x + textPosition.x * resolutionRatio; 
			float newGuiTextY = controlTexture.pixelInset.y + textPosition.y * resolutionRatio; 
			
			controlText.pixelOffset = new Vector2(newGuiTextX, newGuiTextY);
			
			SELSAVIAGuiLabel label = controlText.GetComponent<SELSAVIAGuiLabel>();
			
			if(label != null)
			{
				// The label is told too, so it can rescale its own text.
				label.ScreenResolutionChanged();
			}

		}
		
		//set the position and size of the image
		if(buttonImage!=null)
		{						
			float newGuiImageX = controlTexture.pixelInset.x + imagePosition.x * resolutionRatio; 
			float newGuiImageY = controlTexture.pixelInset.y + imagePosition.y * resolutionRatio; 
					
			Rect newPixelInset = buttonImage.pixelInset;
			
			newPixelInset.x =newGuiImageX;
			newPixelInset.y =newGuiImageY;
			
			buttonImage.pixelInset = newPixelInset;
		}
	}
	
	void Update()
	{	
		//check if the button has been clicked
		if (controlTexture.HitTest(Input.mousePosition) && Input.GetMouseButtonDown(0) && control.State != SELSAVIAGuiControlComponent.ControlState.disabled && !clickControl.IsClickActive) 
		{		
			// Only focusable buttons show the active state; others click without changing state.
			if (control.canBeFocused) 
				control.State = SELSAVIAGuiControlComponent.ControlState.active;				
			
			clickControl.DoClick();
		}
		else if (	gamepadApplyButton && GameInput.GetButtonDown("GUI OK") &&  
					control.State != SELSAVIAGuiControlComponent.ControlState.disabled && !clickControl.IsClickActive) 
		{		
			if (control.canBeFocused) 
				control.State = SELSAVIAGuiControlComponent.ControlState.active;				
			
			clickControl.DoClick();
		}
				
		// Visuals are refreshed every frame after input, so a state change shows in the same
		// frame.
		UpdateTextMaterial();					
		UpdateImageTexture();
	}
	
	void UpdateImageTexture()
	{
		if(buttonImage == null)
			return;
		
		switch(control.State)
		{
			case SELSAVIAGuiControlComponent.ControlState.idle:
				// A null texture for a state keeps whatever texture is showing.
				if(IdleButtonTexture != null)
				if(buttonImage.texture != IdleButtonTexture)
					buttonImage.texture = IdleButtonTexture;
			break;
		case SELSAVIAGuiControlComponent.ControlState.over:
				if(OverButtonTexture != null)			
				if(buttonImage.texture != OverButtonTexture)
					buttonImage.texture = OverButtonTexture;
			break;
		case SELSAVIAGuiControlComponent.ControlState.active:
				if(ActiveButtonTexture != null)			
				if(buttonImage.texture != ActiveButtonTexture)
					buttonImage.texture = ActiveButtonTexture;
			break;
		case SELSAVIAGuiControlComponent.ControlState.disabled:
				if(DisabledButtonTexture != null)			
				if(buttonImage.texture != DisabledButtonTexture)
					buttonImage.texture = DisabledButtonTexture;
			break;
		}
	}
	
	void UpdateTextMaterial()
	{
		if(controlText == null)
			return;
		
		if(control==null)
			return;
		
		switch(control.State)
		{
			case SELSAVIAGuiControlComponent.ControlState.idle:
			// The text colour is changed on the text's material.
			controlText.material.color = DynamicIdleTextColor;			
			break;
		
			case SELSAVIAGuiControlComponent.ControlState.over:
			controlText.material.color = DynamicOverTextColor;
			break;
		
			case SELSAVIAGuiControlComponent.ControlState.active:
			controlText.material.color = DynamicActiveTextColor;
			break;
		
			case SELSAVIAGuiControlComponent.ControlState.disabled:
			controlText.material.color = DynamicDisabledTextColor;
			break;
		}
	}

}
