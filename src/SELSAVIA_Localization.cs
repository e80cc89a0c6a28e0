/*
 * Lazily built singleton that serves translated strings. LoadTranslationFile registers a text file
 * by loading its reference asset and the translation asset for the selected language into three
 * arrays at the same index. GetString maps a text id through the reference file to a numeric id,
 * reads the translation, and swaps input placeholders for key names. SetGameLanguage stores the
 * choice, reloads the translation of every registered file, and sends OnLanguageChanged to every
 * GameObject found.
 */
using System;
using System.Linq;
using UnityEngine;

public class SELSAVIA_Localization
{
	const string LOCALIZATIONFILE = "Localization/Localization";
	const string REFERENCEDIR = "Localization/References/";
	const string TRANSLATIONSDIR = "Localization/Translations/";
	
	const string LANGUAGEPREF = "Language";
	const string NOTFOUND = "##TRANSLATION NOT FOUND##";
	
	/// <summary>
	/// Static, so the package and the selected language survive OnApplicationQuit clearing the
	/// instance and are loaded only once.
	/// </summary>
	private static LocalizationPackage package;
	
	private static SystemLanguage selectedLanguage = SystemLanguage.English;
	
	private string[] loadedFiles;
	private LocalizationReference_File[] translationReferences;
	private LocalizationFile[] translationFiles;
	
	private static SELSAVIA_Localization instance;
	
	private SELSAVIA_Localization()
	{
	    this.loadedFiles = new string[0];
	    this.translationReferences = new LocalizationReference_File[0];
	    this.translationFiles = new LocalizationFile[0];
	    
	    Resources.UnloadUnusedAssets();
	    
	    if(package == null)
	    {
	        package = (LocalizationPackage)Resources.Load(LOCALIZATIONFILE);
		    // The preference key adds the user slot, so each slot keeps its own language, stored
		    // as the SystemLanguage name.
		    string sel = PlayerPrefs.GetString(LANGUAGEPREF+SELSAVIAGameProperties.UserSlot,null);
		    if(string.IsNullOrEmpty(sel))
		    {
		        if(package.ExistLanguage(Application.systemLanguage))
		        {
		            selectedLanguage = Application.systemLanguage;
		        }
		        else
		        {
		            selectedLanguage = package.defaultGameLanguage;
		        }
		    }
		    else
		    {
		        // A stored language the package lacks falls back to the game's default language.
		        selectedLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage),sel);
				if(!package.ExistLanguage(selectedLanguage))
				{
				    selectedLanguage = package.defaultGameLanguage;
				}
		    }
	    }
	}
	
	public static SELSAVIA_Localization Instance
	{
		get

		{
			if (instance == null)
		    {
		       instance = new SELSAVIA_Localization ();
		    }
		    return instance;

		}
	}  
	
	public SystemLanguage GetGameLanguage()
	{
		return selectedLanguage;
	}
	
	public LanguajeInfo[] Languages
	{
		get
		{
		    return package.Languages;
		}
	}
	
	public void OnApplicationQuit()
	{
	    SELSAVIA_Localization.instance = null;
		Resources.UnloadUnusedAssets();
	}
	
	public void SetGameLanguage(SystemLanguage language)
	{
	    selectedLanguage = language;
	    PlayerPrefs.SetString(LANGUAGEPREF+SELSAVIAGameProperties.UserSlot,System.Enum.GetName(typeof(SystemLanguage),language));
	    PlayerPrefs.Save();

	    this.translationFiles = new LocalizationFile[this.loadedFiles.Length];
	    
	    for(int i = 0;i < this.loadedFiles.Length;i++)
	    {
	        // For example, file Menu with French gives Localization/Translations/Menu.French.
	        string fileName = TRANSLATIONSDIR+this.loadedFiles[i]+"."+selectedLanguage;
	        this.translationFiles[i] = (LocalizationFile)Resources.Load(fileName);
	    }
	    
	    // FindObjectsOfType returns only active objects, and DontRequireReceiver lets objects
	    // without an OnLanguageChanged handler pass without error.
	    GameObject[] objs = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
	    for(int i = 0;i < objs.Length;i++)
	    {
	        objs[i].SendMessage("OnLanguageChanged",SendMessageOptions.DontRequireReceiver);
	    }
	}
	
	public void LoadTranslationFile(string filename)
	{
	    if(string.IsNullOrEmpty(filename))
	    {
	        return;
	    }
	    
	    // A file that is already registered is not loaded again.
	    int fileIndex = Array.IndexOf(this.loadedFiles,filename);
	    if(fileIndex != -1)
	    {
	        return;
	    }
	    
	    // The three arrays grow together, so a file's index in loadedFiles also indexes its
	    // reference and translation assets.
	    Array.Resize(ref this.loadedFiles,this.loadedFiles.Length + 1);
	    Array.Resize(ref this.translationReferences,this.loadedFiles.Length);
	    Array.Resize(ref this.translationFiles,this.loadedFiles.Length);
	    this.loadedFiles[this.loadedFiles.Length - 1] = filename;
	    
	    LocalizationReference_File referenceFile = (LocalizationReference_File)Resources.Load(REFERENCEDIR+filename);
	    this.translationReferences[this.loadedFiles.Length - 1] = referenceFile;
	    Debug.Log((this.loadedFiles.Length - 1)+": "+filename);
	    
	    this.translationFiles[this.loadedFiles.Length - 1] = (LocalizationFile)Resources.Load(TRANSLATIONSDIR+filename+"."+selectedLanguage,typeof(LocalizationFile));
	}
	
	public string GetString(string filename, string stringID)
	{
        int fileIndex = Array.IndexOf(this.loadedFiles,filename);
        if(fileIndex == -1)
        {
            // An unregistered file yields the marker, so LoadTranslationFile has to run first.
            return NOTFOUND+" (STRING: "+stringID+"@"+filename+")";
        }
        // A result of -1 from the reference file is treated as an unknown id.
        int translationID = this.translationReferences[fileIndex].GetReferenceID(stringID);
        if(translationID == -1)
        {
            return NOTFOUND+" (STRING: "+stringID+"@"+filename+")";
        }
        return GetString(filename,translationID);
	}
	
	public bool ExistsString(string filename, string stringID)
	{
        int fileIndex = Array.IndexOf(this.loadedFiles,filename);
        if(fileIndex != -1)
        {
            int translationID = this.translationReferences[fileIndex].GetReferenceID(stringID);
            // This only checks the reference file, so the translation itself may still be missing.
            return (translationID != -1);
        }
        return false;
	}

	public string GetString(string filename, int stringID)
	{
	    int fileIndex = Array.IndexOf(this.loadedFiles,filename);
	    if(fileIndex == -1)
	    {
	        return NOTFOUND+" (STRING: "+stringID+"@"+filename+")";
	    }
	    string translation = this.translationFiles[fileIndex].GetTranslation(stringID);
	    if(translation == null)
	    {
	        // A missing translation produces a visible marker with the id and file instead of an
	        // empty string.
	        return NOTFOUND+" (ID: "+stringID+"@"+filename+") ";
	    }
		return this.Replacement(translation);
	}
	
	/// <summary>
	/// Replaces %Name with the primary key of the input at the same index. Longer names go first,
	/// so a name that begins another name does not replace part of it.
	/// </summary>
	private string Replacement(string translation)
	{
	    // Strings without a % return early and never touch the input singleton.
	    if(translation.IndexOf('%') == -1)
	    {
	        return translation;
	    }
		foreach(int i in Enumerable.Range(0,SELSAVIAInput.Instance.InputNames.Length).OrderByDescending(n => SELSAVIAInput.Instance.InputNames[n].Length))
		{
		    if(translation.IndexOf("%"+SELSAVIAInput.Instance.InputNames[i]) != -1)
		    {
		        // For example, with an input named Jump bound to Space, %Jump becomes Space.
		        translation = translation.Replace("%"+SELSAVIAInput.Instance.InputNames[i],SELSAVIAInput.Instance.Profile.inputs[i].primaryKey.ToString());
		    }
		}
		return translation;
	}
}
