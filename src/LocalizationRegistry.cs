using UnityEngine;

//Holds a translation for a single reference
[System.Serializable]
public class LocalizationRegistry
{
	/// <summary>
	/// Matches LocalizationReference.id, not its array index.
	/// </summary>
	public int referenceID;
	public string translation = string.Empty;
}
