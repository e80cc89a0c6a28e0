/*
 * Shows the localized text for a hologram number, or the NotFound entry while that hologram is
 * locked, with line and tab markers turned into real breaks. Start shows hologram 1, and each call
 * sets the scrollbar to 1 now and again 0.05 s later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SetHolographicText : MonoBehaviour {

	private int currentText = 1;
	private Text txt;

	public Scrollbar scrollbar;

	private void Start () {
		SELSAVIA_Localization.Instance.LoadTranslationFile ("HOLOGRAMS");
		txt = this.GetComponent<Text> ();
		SetText (1);
	}

	public void SetText(int hologram){
		// For example, hologram 3 gives the key h3Text.
		string id = "h" + hologram + "Text";
		if (UserData.IsHologramUnlocked (hologram)) {
			txt.text = SELSAVIA_Localization.Instance.GetString ("HOLOGRAMS", id).Replace ("<line>", "\n").Replace ("<tab>", "\t");
		} else {
			txt.text = SELSAVIA_Localization.Instance.GetString ("HOLOGRAMS", "NotFound");
		}
		StartCoroutine (updateBar ());
		scrollbar.value = 1;
	}

	IEnumerator updateBar(){
		yield return new WaitForSeconds(0.05f);
		scrollbar.value = 1;
	}
}
