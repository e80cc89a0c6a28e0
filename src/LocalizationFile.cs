/*
 * Asset holding one language's translations as registries tagged with a referenceID.
 * BuildRegistries realigns them to a reference file's ids, and GetTranslation looks one up by id.
 */
using System;
using UnityEngine;
using System.Linq;

[Serializable]
public class LocalizationFile : ScriptableObject
{
	public LocalizationRegistry[] translations;
	
	public void BuildRegistries(LocalizationReference_File referenceFile)
	{

		if(this.translations == null)
		{
		    this.translations = new LocalizationRegistry[0];
		}
		if(referenceFile == null)
		{
		    return;
		}
		if(referenceFile.references == null)
		{
		    return;
		}
		
		// Equal nonzero lengths with matching last ids are taken as already aligned, and two empty
		// arrays need no work.
		if((referenceFile.references.Length == this.translations.Length) && (referenceFile.references.Length != 0) && ( this.translations.Length != 0))
		{
		    if(referenceFile.references[referenceFile.references.Length-1].id == this.translations[this.translations.Length-1].referenceID)
		    {
		        return;
		    }
		}
		else
		{
		    if((referenceFile.references.Length == 0) && (this.translations.Length == 0))
		    {
		        return;
		    }
		}
		
		LocalizationRegistry[] newTranslations = new LocalizationRegistry[referenceFile.references.Length];
		
		int refIndex = 0;
		int tranIndex = 0;
		int newTranIndex = 0;
		
		// Both arrays are walked forward only, skipping translations below each reference id. For
		// example, with references 1,2,3 and translations 1,2, slots 0 and 1 take translations 1
		// and 2. The walk runs out at reference 3, and the next loop creates a fresh registry with
		// id 3.
		for(refIndex = 0;(refIndex < referenceFile.references.Length) && (tranIndex < this.translations.Length);refIndex++)
		{
		    while((tranIndex < this.translations.Length) && (this.translations[tranIndex].referenceID < referenceFile.references[refIndex].id))
		    {
		        tranIndex++;
		    }
		    if(tranIndex < this.translations.Length)
		    {
		        newTranslations[newTranIndex] = this.translations[tranIndex];
		        newTranIndex++;
		    }
		}
		
		for(refIndex = newTranIndex;refIndex < newTranslations.Length;refIndex++)
		{
		    newTranslations[refIndex] = new LocalizationRegistry();
		    newTranslations[refIndex].referenceID = referenceFile.references[refIndex].id;
		}
		this.translations = newTranslations;
	}
	
	public string GetTranslation(int stringID)
	{
	    if(this.translations == null)
	    {
	        return null;
	    }
	    
	    try
	    {
	        // First throws when no registry matches, and the catch turns that into null.
	        string translation = (from t in this.translations where t.referenceID == stringID select t).First().translation;
	        
	        return translation;
	    }
	    catch
	    {
	        return null;
	    }
	}
}
