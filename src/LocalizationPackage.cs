using UnityEngine;
using System.Linq;


//Class that holds all languages
[System.Serializable]
public class LocalizationPackage : ScriptableObject
{
	public LanguajeInfo[] Languages;
	public SystemLanguage defaultReferenceLanguage = SystemLanguage.English;
	public SystemLanguage defaultGameLanguage = SystemLanguage.English;
	
	public LocalizationPackage()
	{
	}
	
	//Creates a new emmpty languaje info.
	public void AddLanguageEntry()
	{
		//enlarge array
		System.Array.Resize(ref Languages,Languages.Length +1);
		
		//create a default languaje info, and save into new space
		Languages[Languages.Length-1] = new LanguajeInfo();
	}

	//remove a language
	public void RemoveLanguage(SystemLanguage language)
	{
		//do not delete last lanaguage
		if(Languages.Length <= 1)
		{
			return;
		}
				
		// Removes every entry with this language, and leaves the array unchanged if none match.
		// The guard above counts entries, not matching ones.
		Languages = Languages.Where(t => t.language != language).ToArray();
	}
	
	//gets the language names, used for the npg gui
	public string[] GetLanguageNames()
	{
		string[] ret = new string[Languages.Length];
		
		for(int i = 0 ; i < Languages.Length ; i++)
		{
			ret[i] = Languages[i].Name;
		}
		
		return ret;
	}
	
	//returns the languaje info
	public LanguajeInfo GetLanguageInfo(SystemLanguage language)
	{
		if(Languages == null)
		{
			return null;
		}
		
		if(Languages.Length == 0)
		{
			return null;
		}
		
		// Returns null when no entry has this language, the same as for a null or empty array.
		return Languages.FirstOrDefault(t => t.language == language);
	}
	
	public bool ExistLanguage(SystemLanguage language)
	{
		// True when at least one entry has this language.
		return (Languages.Count(t => t.language == language)==0)?false:true;
	}
}
