/*
 * Drives an in-game GUI button. Each frame it checks for a left-click over its GUITexture, sets
 * the control to active and fires the click component, then recolors the text and swaps the image
 * texture to match the control's state. Text and image are offset from the button's pixel inset,
 * scaled by screen height, at start and whenever the resolution changes. Everything in Update is
 * skipped while the OrbitMouse reports it is finding a face.
 */
using UnityEngine;

[RequireComponent(typeof (SELSAVIAGuiControlComponent))]
[RequireComponent(typeof (GUITexture) )]
[RequireComponent(typeof (SELSAVIAGuiClickComponent))]
public class SELSAVIAGuiInGameButton : MonoBehaviour
{
	public GUIText controlText;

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

	private OrbitMouse orbital;
	private SELSAVIAGuiControlComponent control;
	private SELSAVIAGuiClickComponent clickControl;
	private GUITexture controlTexture;
	
	//put the required method components
	void Start () 
	{
		control = (SELSAVIAGuiControlComponent)GetComponent(typeof(SELSAVIAGuiControlComponent));
		clickControl = (SELSAVIAGuiClickComponent) GetComponent(typeof (SELSAVIAGuiClickComponent));
		controlTexture = guiTexture;

		// The control component is started here if it has not run yet, because the positioning
		// below and Update both read from it.
		if(!control.IsStarted)
		{
			control.Start();
		}
		UpdateContentPosition();
		orbital = FindObjectOfType<OrbitMouse>();
	}
	
	/// <summary>
	/// Screens the resolution changed.
	/// This method fires when the resolution is changed
	/// Most if not all of the SELSAVIA items requere it to be
	/// called as a monobehavior message
	/// </summary>
	void ScreenResolutionChanged()
	{
		UpdateContentPosition();
	}
	
	public void UpdateContentPosition()
	{
		controlTexture = guiTexture;
		float resolutionMultiplier;

		try
		{
			// Scale factor for the offsets below; any exception from this line falls back to 1,
			// leaving the offsets unscaled.
			resolutionMultiplier = Screen.height/control.BaseScreenHeight;
		}		
		catch
		{
			resolutionMultiplier = 1;
		}
		
		if(controlText != null)
		{
			// The text is placed at the button's inset corner plus the scaled textPosition; for
			// example, inset x 100, textPosition.x 20 and multiplier 2 give an offset x of 140.
			float textPosX = controlTexture.pixelInset.x + textPosition.x*resolutionMultiplier;
			float textPosY = controlTexture.pixelInset.y + textPosition.y*resolutionMultiplier;
			
			controlText.pixelOffset = new Vector2(textPosX,textPosY);
			
			// A label on the text object gets the same resolution-change call after the text has
			// moved.
			SELSAVIAGuiLabel label = controlText.GetComponent<SELSAVIAGuiLabel>();
			if(label != null)
			{
				label.ScreenResolutionChanged();
			}
		}
		
		if(buttonImage != null)
		{
			float imagePosX = controlTexture.pixelInset.x + imagePosition.x*resolutionMultiplier;
			float imagePosY = controlTexture.pixelInset.y + imagePosition.y*resolutionMultiplier;
			// Only x and y of the image inset change; its width and height are kept.
			Rect pixelRect = buttonImage.pixelInset;
			pixelRect.x = imagePosX;
			pixelRect.y = imagePosY;
			buttonImage.pixelInset = pixelRect;
		}
	}
	
	void Update()
	{
		// Skips the whole frame, including the text and image refresh below.
		if(orbital.IsFindingFace)
		{
			return;
		}
		
		if(controlTexture.HitTest(Input.mousePosition))
		{
			if(Input.GetMouseButtonDown(0))
			{
				// A press is ignored when the control is disabled or the click component reports
				// that a click is still active.
				if(control.State!= SELSAVIAGuiControlComponent.ControlState.disabled && !clickControl.IsClickActive)
				{
					control.State = SELSAVIAGuiControlComponent.ControlState.active;
					clickControl.DoClick();
				}
			}
		}
		
		UpdateTextMaterial();
		UpdateImageTexture();
	}
	
	public void UpdateImageTexture()
	{
		//means is set to display no texture
		if(buttonImage == null)
		{
			return;
		}
		
		switch(control.State)
		{
		case SELSAVIAGuiControlComponent.ControlState.idle:
			// Each texture is assigned only when it is set and not already shown, so a null
			// texture leaves the previous image in place.
			if(IdleButtonTexture != null && buttonImage.texture != IdleButtonTexture)
			{
				buttonImage.texture = IdleButtonTexture;
			}
			break;
		case SELSAVIAGuiControlComponent.ControlState.over:
			if(OverButtonTexture != null && buttonImage.texture != OverButtonTexture)
			{
				buttonImage.texture = OverButtonTexture;
			}
			break;
		case SELSAVIAGuiControlComponent.ControlState.active:
			if(ActiveButtonTexture != null && buttonImage.texture != ActiveButtonTexture)
			{
				buttonImage.texture = ActiveButtonTexture;
			}
			break;
		case SELSAVIAGuiControlComponent.ControlState.disabled:
			if(DisabledButtonTexture != null && buttonImage.texture != DisabledButtonTexture)
			{
				buttonImage.texture = DisabledButtonTexture;
			}
			break;
		}
	}
	
	public void UpdateTextMaterial()
	{
		if(controlText == null)
		{
			return;
		}
		
		if(control == null)
		{
			return;
		}
		
		switch(control.State)
		{
		case SELSAVIAGuiControlComponent.ControlState.idle:
			// Unlike the image, the text color is assigned every frame with no change check.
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
