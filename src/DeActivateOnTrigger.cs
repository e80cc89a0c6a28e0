/*
 * Hides the listed objects and their children when a player- or item-tagged collider enters, and
 * can switch its own object off; nothing here reactivates them.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Logic/DeActivate objects on Trigger")]
public class DeActivateOnTrigger:MonoBehaviour{
	
	public bool ActivableByPlayer;
	public bool ActivableByItem;
	public bool SelfDeactivateOnTrigger;
	
	public Transform[] activateObjects;

	public void OnTriggerEnter (Collider other){
		
		if(other.tag=="Player" && ActivableByPlayer || other.tag=="Item" && ActivableByItem) {
			setEnableObjects(false);
		}
		
		// Checked after the hide, for every entering collider.
		if(SelfDeactivateOnTrigger){
			gameObject.SetActive(false);
		}
	}
	
	public void Start()
	{
	}
	
	private void	setEnableObjects(bool enable){
		
		if(activateObjects!=null){
			for(int i = 0; i < activateObjects.Length; i++){
				activateObjects[i].gameObject.SetActiveRecursively(enable);
			}
		}
		
	}
	
}
