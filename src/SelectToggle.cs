/*
 * Turns the target UI toggle on when SelectTarget is called.
 */
using UnityEngine.UI;
using UnityEngine;

public class SelectToggle : MonoBehaviour {

	public Toggle target;

	public void SelectTarget(){
		target.isOn = true;
	}
}
