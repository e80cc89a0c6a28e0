using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class SELSAVIAInputProfile
{
	public string profileID;
	public bool isAvailableOnPC;
	public bool isAvailableOnMac;
	public bool needsJoypad;
	
	[SerializeField]
	public SELSAVIAInputValue[] inputs =  new SELSAVIAInputValue[0];
	
	/// <summary>
	/// Adds template inputs this profile lacks, drops inputs not in the template and sorts the rest
	/// into the template's order, so index i matches InputNames[i].
	/// </summary>
	public void BuildFromTemplate(SELSAVIAInputTemplate template)
	{
	    int i = 0;
		for(i = 0;i < template.InputNames.Length;i++)
		{
		    try
		    {
		        // First throws when nothing matches; the catch is where a missing input is added.
		        if((from t in this.inputs where t.InputID == template.InputNames[i] select t).First() == null)
		        {
		            this.AddInput(template.InputNames[i],i);
		        }
		    }
		    catch
		    {
		        this.AddInput(template.InputNames[i],i);
		    }
		}
		// i advances only when nothing was removed, since removal shifts the next item into place.
		for(i = 0;i < this.inputs.Length;)
		{
		    if(Array.IndexOf(template.InputNames,this.inputs[i].InputID) == -1)
		    {
		        this.RemoveInput(this.inputs[i].InputID);
		    }
		    else
		    {
		        i++;
		    }
		}
	    // The inserts above can leave inputs out of the template's order, so they are sorted into it.
	    this.inputs = this.inputs.OrderBy(t => Array.IndexOf(template.InputNames,t.InputID)).ToArray();
	}
	
	private void AddInput(string name,int position)
	{
	    SELSAVIAInputValue newInput = new SELSAVIAInputValue();
	    newInput.InputID = name;
	    
	    List<SELSAVIAInputValue> inputList = this.inputs.ToList<SELSAVIAInputValue>();
	    inputList.Insert(position,newInput);
	    this.inputs = inputList.ToArray();
	}
	
	private void RemoveInput(string name)
	{
	    this.inputs = this.inputs.Where(t=>t.InputID != name).ToArray<SELSAVIAInputValue>();
	}
}
