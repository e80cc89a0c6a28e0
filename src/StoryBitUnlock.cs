/*
 * Unlocks hologram UnlockBit in UserData whenever the player enters this trigger.
 */
using UnityEngine;

public class StoryBitUnlock : MonoBehaviour {
	public int UnlockBit;
	
	private void OnTriggerEnter(Collider col){
		if(col.CompareTag("Player")){
			UserData.UnlockHologram(UnlockBit,true);
		}
	}
}
