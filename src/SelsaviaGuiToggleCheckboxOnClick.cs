/*
 * Flips the checkbox on the same object on each click; the checkbox is fetched in Start, before
 * any click is handled.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[RequireComponent(typeof(SELSAVIAGuiCheckbox))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Toggle Checkbox On Click")]
public class SelsaviaGuiToggleCheckboxOnClick : MonoBehaviour
{
	SELSAVIAGuiCheckbox check;
	
	void Start()
	{
		check = GetComponent<SELSAVIAGuiCheckbox>();
	}
		
	void OnGUIClick()
	{
		check.isChecked = !check.isChecked;
	}
}
