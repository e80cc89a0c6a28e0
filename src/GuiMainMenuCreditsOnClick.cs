using UnityEngine;

[AddComponentMenu("Six Sides of the World/GUI/Behaviors/Show Credits on click")]
[RequireComponent (typeof(SELSAVIAGuiClickComponent))]
public class GuiMainMenuCreditsOnClick : MonoBehaviour {

	//declarations
	public string showFace;
	public float xCamCorrection = 0;
	public float yCamCorrection = 0;
	
	//below are public values to be exposed in the inspector to the GuiMainMenuCreditsOnClick script
	public Transform[] DisableButtons;
	public float TimeToActivateButtons;
	
	
	
	private OrbitMouse orbital;
	
	private void Start(){
		
		orbital = (OrbitMouse) FindObjectOfType(typeof(OrbitMouse));

	}
	
	//this function deactivates the assigned button gameobjects
	void OnGUIClick() {
		if (!orbital.IsFindingFace && DisableButtons!=null)
		{
			for (int i = 0; i < DisableButtons.Length; i++)
			{
				//set the button game object to inactive so the on GUI does not process
				DisableButtons[i].gameObject.SetActiveRecursively(false); 
			}
		}
	}
	
}
