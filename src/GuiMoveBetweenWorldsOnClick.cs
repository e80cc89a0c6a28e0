/*
 * Moves the orbit camera to the next or previous planet, as chosen by targetPlanet. It responds to
 * a GUI click or to the matching Next Planet or Previous Planet input; the input path also shows
 * the button as activated. Neither path acts while the camera is still finding a face.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/GUI/Behaviors/Move camera between planets on click")]
[RequireComponent (typeof(SELSAVIAGuiClickComponent))]
public class GuiMoveBetweenWorldsOnClick : MonoBehaviour {

	public enum TargetPlanet{NextPlanet, PreviousPlanet};

	private OrbitMouse orbital;
	private SELSAVIAGuiControlComponent control;

	public TargetPlanet targetPlanet;

	private void Start(){

		orbital = (OrbitMouse) FindObjectOfType(typeof(OrbitMouse));
		control = GetComponent<SELSAVIAGuiControlComponent> ();

	}

	private void OnGUIClick() {

		if (orbital.IsFindingFace) {
			return;
		}

		if (targetPlanet == TargetPlanet.NextPlanet) {
			orbital.MoveToNextPlanet ();
		} else {
			orbital.MoveToPreviousPlanet ();
		}
	}

	private void Update () {

		if (orbital.IsFindingFace) {
			return;
		}

		if (targetPlanet == TargetPlanet.NextPlanet && GameInput.GetButtonDown ("Next Planet")) {
			
			control.SetActivateState();
			orbital.MoveToNextPlanet ();
		}
		if (targetPlanet == TargetPlanet.PreviousPlanet && GameInput.GetButtonDown ("Previous Planet")) {
			
			control.SetActivateState();
			orbital.MoveToPreviousPlanet ();
		}
	}


}
