/*
 * Plays random pulses on a MaigoDiafragma's ZOffset. After a random wait it lowers the offset from
 * startAperture by a random amount over a random time, raises it back at the same rate, and then
 * waits again. Nothing advances while the Level is paused or rotation is disabled, and
 * DisableRotation puts the offset back to startAperture.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Maigo/Maigo Random Diafragma animator")]
public class MaigoRandomDiafragma : MonoBehaviour {
	
	Level level;

	public MaigoDiafragma target;
	[HideInInspector]public float startAperture;
	public float minOffset;
	public float maxOffset;
	public float minTimeBetweenRotations;
	public float maxTimeBetweenRotations;
	public float minRotationTime;
	public float maxRotationTime;
	bool isRotating;
	bool isReversingRotation;
	float currentTime;
	float zDestiny;
	float totalDestinyTime;
	float destinyTime;
	bool enabledRotation = true;



	void Start () {
		level = (Level)FindObjectOfType(typeof(Level));
		startAperture = target.ZOffset;
	}
	
	void OnDisable () {

		// DisableRotation clears enabledRotation while resetting the aperture, so the flag is
		// saved and restored around the call; the pulse resets, but the enabled setting survives
		// the next enable.
		bool enbledRot = enabledRotation;
		DisableRotation (); //restore
		enabledRotation = enbledRot;

	}
	
	float nextTime = -1;
	
	void Update () {
		
		if(level != null){
			if(level.IsPaused || !enabledRotation){
				return;
			}
		}
		if(isRotating){
			
			float destin;
			// The same rate is used both ways. For example, zDestiny 30 over totalDestinyTime 2
			// gives 15 per second, so at destinyTime 1 the offset is startAperture minus 15.
			float speed = (zDestiny/totalDestinyTime);
			if(!isReversingRotation){
				
				destinyTime += Time.deltaTime;
				destin = startAperture - speed * destinyTime;
				if(destinyTime > totalDestinyTime){
					isReversingRotation = true;
					destinyTime = totalDestinyTime;
					destin = startAperture - zDestiny;
				}
				
			}else{
				
				destinyTime -= Time.deltaTime;
				destin = startAperture - speed * destinyTime;
				if(destinyTime < 0){
					destinyTime = 0;
					isRotating = false;
					isReversingRotation = false;
					destin = startAperture;
					nextTime = -1;
				}
			}
			target.ZOffset = destin;
		}
		if(!enabledRotation || isRotating){
			return;
		}
		
		// A value of -1 means no wait has been drawn yet; finishing or resetting a pulse sets it
		// back to -1.
		if(nextTime == -1){
			//Next rotation start time
			nextTime = Random.Range(minTimeBetweenRotations, maxTimeBetweenRotations);
			currentTime = 0;
		}
		
		currentTime += Time.deltaTime;
		if(currentTime > nextTime){
			totalDestinyTime =Random.Range(minRotationTime, maxRotationTime); 
			zDestiny =Random.Range(minOffset, maxOffset); 
			isRotating = true;
			isReversingRotation = false;
			destinyTime = 0;
		}
	}

	public void EnableRotation(){
		enabledRotation = true;
	}

	public void DisableRotation(){
		enabledRotation = false;
		isRotating = false;
		destinyTime = 0;
		isReversingRotation = false;
		target.ZOffset = startAperture;
		nextTime = -1;
	}

}
