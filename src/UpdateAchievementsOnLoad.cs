/*
 * Recomputes achievements from saved progress once, when this component starts.
 */
using UnityEngine;

public class UpdateAchievementsOnLoad : MonoBehaviour {
	
	void Start () {
		GameAchievementManager.UpdateAchievements();
	}
	
	void Update () {
		
	}
}
