/*
 * Shows the yes or no text in this object's GUIText, chosen by Value.
 */
using UnityEngine;
public class YesNoToggleLabel : MonoBehaviour
{
	public CYDGUITextComponent YesText;
	public CYDGUITextComponent NoText;

	private bool value;
	private GUIText text;

	public void OnEnable()
	{
		if(this.text == null)
		{
			this.text = base.GetComponent<GUIText>();
		}
	}

	public bool Value
	{
		get
		{
		    return this.value;
		}
	    set
	    {
	        // Fetching the GUIText here too lets Value work even when it is set before OnEnable
	        // has run.
	        if(this.text == null)
	        {
	            this.text = base.GetComponent<GUIText>();
	        }
	        this.value = value;
	        if(value == true)
	        {
	            this.text.text = YesText.Text;
	        }
	        else
	        {
	            this.text.text = NoText.Text;
	        }
	    }
	}

	public void Toggle()
	{
		// Goes through the property so the shown text updates as well.
		this.Value = !this.Value;
	}
}
