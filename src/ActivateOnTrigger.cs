/*
 * Shows or hides target objects, with their children, as a player- or item-tagged collider enters
 * or leaves; Start hides every target first, so they begin hidden.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Logic/Activate objects on Trigger")]
public class ActivateOnTrigger:MonoBehaviour{
	
	public bool ActivableByPlayer;
	public bool ActivableByItem;
	public bool DeactivateOnExit;
	public bool SelfDeactivateOnTrigger;
	
	public Transform[] activateObjects;

	public void OnTriggerEnter (Collider other){
		
		// && binds tighter than ||, so each tag is checked against its own flag.
		if(other.tag=="Player" && ActivableByPlayer || other.tag=="Item" && ActivableByItem) {
			setEnableObjects(true);
		}
		
		// Runs for any entering collider, matching or not.
		if(SelfDeactivateOnTrigger){
			gameObject.SetActive(false);
		}
	}
	
	public void OnTriggerExit (Collider other){
		
		if(!DeactivateOnExit){
			return;
		}
		
		if(other.tag=="Player" && ActivableByPlayer || other.tag=="Item" && ActivableByItem) {
			setEnableObjects(false);
		}
	}

	public void Start()
	{
		setEnableObjects(false);
	}
	
	private void	setEnableObjects(bool enable){
		
		if(activateObjects!=null){
			for(int i = 0; i < activateObjects.Length; i++){
				activateObjects[i].gameObject.SetActiveRecursively(enable);
			}
		}
		
	}
	
}
