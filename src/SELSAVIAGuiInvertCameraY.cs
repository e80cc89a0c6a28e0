/*
 * Each time it is enabled, fetches the checkbox on the same object and ticks it to match the
 * stored invert-camera-Y preference.
 */
using UnityEngine;

[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Invert Camera Y Toggle")]
[RequireComponent(typeof(SELSAVIAGuiCheckbox))]
public class SELSAVIAGuiInvertCameraY : MonoBehaviour
{	
	SELSAVIAGuiCheckbox checkbox;
	
	void OnEnable()
	{
		checkbox = GetComponent<SELSAVIAGuiCheckbox>();
		checkbox.isChecked = SELSAVIAGameProperties.Instance.invertCameraY;
	}
}
