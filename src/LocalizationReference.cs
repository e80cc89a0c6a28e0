using UnityEngine;
using System.Linq;

//Name of the strings
[System.Serializable]
public class LocalizationReference
{
	public int  id;
	public string referenceName = string.Empty;
}

//Class that holds all strings
[System.Serializable]
public class LocalizationReference_File: ScriptableObject
{
	public LocalizationReference[] references;

	//Creates a new emmpty languaje info.
	public void AddString()
	{
		int newID = 0;
		//get an unique ID
		if(references==null)
		{
			references = new LocalizationReference[0];
		}
		
		if(references.Length>0)
		{
			// The new ID is the last entry's id plus one, so IDs stay unique only while the array
			// stays in ascending id order. For example, ids 0, 1, 4 give 5.
			newID = references[references.Length-1].id + 1;
		}
		
		//enlarge array
		System.Array.Resize(ref references,references.Length +1);
		
		//create a default languaje info, and save into new space
		LocalizationReference newLocalizationReference = new LocalizationReference();
		newLocalizationReference.id = newID;
		references[references.Length-1] = newLocalizationReference;
	}
	
	public void removeString(int stringID)
	{
		// The result is one slot shorter, so stringID must match exactly one entry.
		LocalizationReference[] newReferences = new LocalizationReference[references.Length - 1];
		
		int shift = 0;
		for(int i = 0 ; i < references.Length ; i++)
		{
			if(references[i].id != stringID)
			{
				// Once the match is passed, shift is 1 and later entries shift down a slot. For
				// example, removing index 1 of 4 moves index 2 to 1 and index 3 to 2.
				newReferences[i-shift] = references[i];
			}
			else
			{
				shift = 1;
			}
		}
		
		references = newReferences;
	}
	
	//gets the string names, used for the npg gui
	public string[] GetReferenceNames()
	{
		try
		{
			// Returns null instead of throwing when references is null.
			string[] ret = new string[references.Length];
			
			for(int i = 0 ; i < references.Length ; i++)
			{
				ret[i] = references[i].referenceName;
			}
			
			return ret;
		}
		catch
		{
			return null;
		}
	}
	
	public int GetReferenceID(string referenceName)
	{
		try
		{
			// The comparison is case-sensitive. Returns -1 when no name matches or references is
			// null.
			return references.First(r => string.Compare(r.referenceName , referenceName , false) == 0).id;
		}
		catch
		{
			return -1;
		}
	}
	
	public int GetCollectionIndex(string referenceName)
	{
		try
		{
			LocalizationReference findedReference = references.First(r => string.Compare(r.referenceName , referenceName , false) == 0);
			return System.Array.IndexOf(references,findedReference);
		}
		catch
		{
			return -1;
		}
	}
	
	public int GetCollectionIndex(int referenceID)
	{
		//gets the collection index from referenceid
		try
		{
			LocalizationReference findedReference = references.First(r => r.id == referenceID);
			return System.Array.IndexOf(references,findedReference);
		}
		catch
		{
			return -1;
		}
	}
}
