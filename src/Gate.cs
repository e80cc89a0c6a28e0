/*
 * Shows one of two objects to represent an open or closed gate. Start sets the state from
 * isOpenOnStart, and Open, Close and Toggle change it, each then switching which of the two
 * transforms is active.
 */
using UnityEngine;



[AddComponentMenu("Six Sides of the World/Gameplay/Gate")]
public class Gate : MonoBehaviour {

	public bool isOpenOnStart;
	private bool isOpened;

	// Graphics
	public Transform OpenedTransform;
	public Transform ClosedTransform;

	public void Start(){

		isOpened = isOpenOnStart;
		UpdateGraphics();

	}

	private void UpdateGraphics(){
		ClosedTransform.gameObject.SetActiveRecursively(!isOpened);
		OpenedTransform.gameObject.SetActiveRecursively(isOpened);
	}

	public void Open(){
		isOpened = true;
		UpdateGraphics();
	}

	public void Close(){
		isOpened = false;
		UpdateGraphics();
	}


	public void Toggle(){
		isOpened = !isOpened;
		UpdateGraphics();
	}

}
