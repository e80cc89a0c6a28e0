/*
 * Ordered list of input names, where a name's position is the index that profiles and
 * SELSAVIAInput use for it.
 */
using System;
using UnityEngine;

[Serializable]
public class SELSAVIAInputTemplate
{
	public string[] inputNames = new string[0];
	
	public string[] InputNames
	{
		get
		{
		    return inputNames;
		}
	}
	
	public void AddInput(string name)
	{
	    if(Array.IndexOf(this.inputNames,name) != -1)
	    {
	        Debug.LogWarning("A input with the name \""+name+"\" already exists");
	        return;
	    }
	    Array.Resize(ref this.inputNames,this.inputNames.Length + 1);
	    this.inputNames[this.inputNames.Length - 1] = name;
	}
	
	public void RemoveInput(string name)
	{
	    if(Array.IndexOf(this.inputNames,name) == -1)
	    {
	        return;
	    }
	    
	    string[] newNamesArray = new string[this.inputNames.Length - 1];
	    int i = 0;
	    int n = 0;
	    // i counts skipped matches and n counts copied names. For example, removing B from A,B,C
	    // puts A in slot 0, bumps i at B, and puts C in slot 1, giving A,C.
	    while((n+i) < this.inputNames.Length)
	    {
	        if(this.inputNames[n + i] != name)
	        {
	            newNamesArray[n] = this.inputNames[n + i];
	            n++;
	        }
	        else
	        {
	            i++;
	        }
	    }
	    this.inputNames = newNamesArray;
	}
}
