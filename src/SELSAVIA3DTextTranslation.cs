/*
 * Copies the text from the text component into the TextMesh, turning <line> markers into newlines
 * and <tab> markers into tabs. The copy is refreshed at Start, on an OnLanguageChanged message,
 * and from EditorTest, which fetches the components first if Start hasn't run.
 */
using UnityEngine;
using System;
[RequireComponent(typeof(TextMesh))] 
[RequireComponent(typeof(CYDGUITextComponent))] 
[AddComponentMenu("SELSAVIA Game Tools/3D Text/3D text translation")]
public class SELSAVIA3DTextTranslation : MonoBehaviour {
	
	CYDGUITextComponent textControl;
	TextMesh text3D;


	void Start () {
		textControl = GetComponent<CYDGUITextComponent>();
		text3D = GetComponent<TextMesh>();
		UpdateText();
	}
	

	void Update () 
	{}
    
	void UpdateText()
	{
		text3D.text = repairText();
	}
	
	void OnLanguageChanged()
	{
		UpdateText();
		
	}
	
	public void EditorTest(SystemLanguage language)
	{
		if(text3D == null)
		{
			text3D = GetComponent<TextMesh>();
		}
		
		if(textControl == null)
		{
			textControl = GetComponent<CYDGUITextComponent>();
		}
		
		textControl.EditorTest(language);
		UpdateText();
	}
	
	string repairText()
	{
		if (textControl == null)  return text3D.text;  //no text control so no translation
		
		// Environment.NewLine depends on the platform, so on Windows the line break becomes two
		// characters.
		return textControl.Text.Replace("<line>", Environment.NewLine).Replace("<tab>", "\t");
	}
}
