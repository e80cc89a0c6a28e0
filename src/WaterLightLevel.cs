/*
 * Sets this object's material colour from the water pump's current light level each frame, but
 * only when that level differs from the last one applied.
 */
using UnityEngine;

public class WaterLightLevel : MonoBehaviour {

	public Color activeColor;
	public Color inactiveColor;
	public float activeLevel;
	public float transitionRange;

	public WaterPump waterPump;

	private Material objMat;
	private float currentLevel;

	// Use this for initialization
	void Start () {
		objMat = renderer.material;
		// Starts at -1 so the first Update sets a colour, unless the pump reports exactly -1.
		currentLevel = -1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		float newLevel = waterPump.CurrentLightLevel;
		if(newLevel == currentLevel){ return; }
		Color newMatColor;
		// Within activeLevel plus or minus transitionRange the colour blends linearly. Example:
		// activeLevel 5, transitionRange 1 and level 5.5 give min 4 and percent 1.5 / 2 = 0.75.
		if(newLevel <= activeLevel - transitionRange){
			newMatColor = inactiveColor;
		}else if(newLevel >= activeLevel + transitionRange){
			newMatColor = activeColor;
		}else{
			//Interpolate
			float min = activeLevel - transitionRange;
			float percent = (newLevel - min) / (transitionRange * 2);
			newMatColor = Color.Lerp(inactiveColor , activeColor, percent);
		}
		currentLevel = newLevel;
		objMat.color = newMatColor;
	}
}
