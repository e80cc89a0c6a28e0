/*
 * Flips the active state of each listed object when a player- or item-tagged collider enters, and
 * can switch this trigger's own object off on any entry.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Logic/Toggle objects on Trigger")]
public class ToggleOnTrigger:MonoBehaviour{
	
	public bool ActivableByPlayer;
	public bool ActivableByItem;
	public bool SelfDeactivateOnTrigger;
	
	public Transform[] activateObjects;

	public void OnTriggerEnter (Collider other){
		
		// Each matching entry flips again, so two entries restore the first states.
		if(other.tag=="Player" && ActivableByPlayer || other.tag=="Item" && ActivableByItem) {
			ToggleObjects();
		}
		
		if(SelfDeactivateOnTrigger){
			gameObject.SetActive(false);
		}
	}
	
	public void Start()
	{
	}
	
	private void	ToggleObjects(){
		
		if(activateObjects!=null){
			for(int i = 0; i < activateObjects.Length; i++){
				// The flip reads activeSelf, so a target under an inactive parent still flips.
				activateObjects[i].gameObject.SetActive(!activateObjects[i].gameObject.activeSelf);
			}
		}
		
	}
	
}
