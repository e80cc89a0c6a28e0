using UnityEngine;

public class ConditionalButton : BehaviorButton {

	public ConditionalButton[] requiredActivatedButtons;

	public Material OnMaterial;
	public Material OffMaterial;

	protected override void TriggerEnterEvent (Collider other)
	{
		// While inactive, the linked buttons are switched off only if every required button is
		// active. An empty list always lets this happen.
		if(!isActive){
			bool canTrigger = true;
			if(requiredActivatedButtons != null && requiredActivatedButtons.Length > 0){
				canTrigger = true;
				for(int i = 0 ; i<requiredActivatedButtons.Length ; i++){
					canTrigger = canTrigger && requiredActivatedButtons[i].isActive;
				}
			}
			if(canTrigger){
				base.TriggerEnterEvent(other);
			}
		}else{
			//Puedo activar el botón.
			base.TriggerEnterEvent(other);
		}
	}

	protected override void TriggerExitEvent (Collider other)
	{
		//We don't change the material in Exit.
	}
}
