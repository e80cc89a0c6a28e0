/*
 * Once, at Start, sets every listed object active if any chosen completion condition holds in
 * GameAchievementManager, and inactive otherwise.
 */
using UnityEngine;

public class UnlockByCompletion : MonoBehaviour {
	public bool WhenGameFinised;
	public bool WhenAllLevelsExplored;
	public bool WhenAllPuzzlesCompleted;
	
	public GameObject[] unlockList;
	
	void Start () {
		
		bool isActive = false;
		
		// With all three flags off, isActive stays false.
		if((WhenGameFinised && GameAchievementManager.IsGameFinished) || (WhenAllLevelsExplored && GameAchievementManager.AreAllLevelsVisited) || (WhenAllPuzzlesCompleted && GameAchievementManager.AreAllPuzlesCompleted )){
			isActive = true;
		}
		
		for(int i = 0; i < unlockList.Length; i++){
			unlockList[i].SetActive(isActive);	
		}
	}

	void Update () {
	
	}
}
