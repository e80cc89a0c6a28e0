/*
 * On click, activates every object in one list and deactivates every object in the other, each
 * together with its children; it does nothing while this component is disabled.
 */
using UnityEngine;

[RequireComponent(typeof(SELSAVIAGuiClickComponent))]
[AddComponentMenu("SELSAVIA Game Tools/GUI/Behaviors/Enable-Disable objects on click")]
public class SELSAVIAGuiEnableDisableObjectOnClick : MonoBehaviour
{
	public GameObject[] activateObjects;
	public GameObject[] disableObjects;
	
	void OnGUIClick()
	{		
		if (!enabled) 
			return;
		
		if (activateObjects != null) 
		{		
			for (int i=0;i<activateObjects.Length;i++) 
				activateObjects[i].SetActiveRecursively(true);
		}
		// Deactivation runs after activation, so an object listed in both ends up inactive.
		if (disableObjects != null) 
		{		
			for (int i=0;i<disableObjects.Length;i++) 
				disableObjects[i].SetActiveRecursively(false);
		}
	}
}
