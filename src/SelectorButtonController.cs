/*
 * Base for left and right value selectors. While its control is hovered, GUI LEFT puts the
 * previous button into its activated state and calls PreviousValue, and GUI RIGHT does the same
 * for the next button and NextValue. Subclasses supply the two actions.
 */
using UnityEngine;

public class SelectorButtonController : MonoBehaviour
{
	public SELSAVIAGuiClickComponent previousButton;
	public SELSAVIAGuiClickComponent nextButton;

	private SELSAVIAGuiControlComponent previousControl;
	private SELSAVIAGuiControlComponent nextControl;
	private SELSAVIAGuiControlComponent control;
	
	void Start()
	{
	    this.control = base.GetComponent<SELSAVIAGuiControlComponent>();
	    this.previousControl = this.previousButton.GetComponent<SELSAVIAGuiControlComponent>();
	    this.nextControl = this.nextButton.GetComponent<SELSAVIAGuiControlComponent>();
	}
	
	void Update()
	{
	    if(this.control.State != SELSAVIAGuiControlComponent.ControlState.over)
	    {
	        return;
	    }
		// Left is checked first, so pressing both in one frame only steps back.
		if(GameInput.GetButtonDown("GUI LEFT"))
		{
		    this.previousControl.SetActivateState();
		    this.PreviousValue();
		}
		else
		{
		    if(GameInput.GetButtonDown("GUI RIGHT"))
		    {
		        this.nextControl.SetActivateState();
		        this.NextValue();
		    }
		}
	}
	
	public virtual void NextValue()
	{
	}
	
	public virtual void PreviousValue()
	{
	}

}
