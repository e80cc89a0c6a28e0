/*
 * Once every EventItem found at start reports taken, stores the catch for this level's world and
 * level under EVENT_NUMBER, exactly once.
 */
using UnityEngine;

public class EventItemCounter : MonoBehaviour {

	public const int EVENT_NUMBER = 1;
	private Level level;
	private int worldNumber;
	private EventItem[] items;
	private bool saved;
	
	// Use this for initialization
	void Start () {
		level = FindObjectOfType<Level>();
		items = FindObjectsOfType<EventItem>();
	}
	
	// Update is called once per frame
	void Update () {
		// saved stops the save from being written again on every later frame.
		if (saved) {
			return;
		}
		// With no EventItems in the scene the loop never runs, globalTaken stays true and the save
		// happens on the first frame.
		bool globalTaken = true;
		for (int i = 0; i < items.Length; i++) {
			globalTaken = globalTaken && items[i].IsTaken;
		}
		if (globalTaken) {
			saved = true;
			Debug.Log ("ALL envent objects taken");
			UserData.SetEventItemCatch(level.WorldNumber, level.LevelNumber, EVENT_NUMBER, true);
		}
	}
}
