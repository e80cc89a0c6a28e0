/*
 * Moves an object through a queue of navigation points, each at its own speed. Update steps toward
 * the current destination and, on arrival, takes the next point, turning to face it if that point
 * asks for it. TranslateTo jumps to a position and stops there, and ClearNavigation drops the
 * queued points and stops where the object stands. Movement halts while the level is paused.
 */
using System.Collections.Generic;
using UnityEngine;



[AddComponentMenu("Six Sides of the World/Game Objects/Item")]
public class Item : MonoBehaviour {

	private Level level;

	private float movementSpeed;
	
	private Vector3 destiny;
	private List<AutomaticNavigationPoint> navigationPoints;
	
	private Transform objTransform;
	
	private void Start () {
		
		level = (Level) FindObjectOfType(typeof(Level));
		
		objTransform = transform;
		destiny = objTransform.position;
		navigationPoints = new List<AutomaticNavigationPoint>();
	}

	
	private void Update () {

		if (level.IsPaused) {
			return;
		}

		// Move to destination
		if (objTransform.position != destiny) {
			// MoveTowards never overshoots, so the exact equality check eventually holds and the
			// next point is taken.
			objTransform.position = Vector3.MoveTowards(objTransform.position, destiny, movementSpeed*Time.deltaTime);
		}else if(navigationPoints.Count != 0){	// if we have another point, go there
			destiny = navigationPoints[0].destination;
			movementSpeed = navigationPoints[0].movementSpeed;
			
			if(navigationPoints[0].autorotate){
				Quaternion rotation = Quaternion.LookRotation(destiny - objTransform.position, objTransform.up);
				objTransform.localRotation = rotation;
			}
			
			navigationPoints.RemoveAt(0);
		}
	}
	
	
	
	public void TranslateTo(Vector3 newPosition){
		objTransform.position = newPosition;
		destiny = newPosition;
	}
	
	public void AddNavigationPoint(AutomaticNavigationPoint np){
		navigationPoints.Add(np);
	}
	
	public void ClearNavigation(){
		navigationPoints.Clear();
		destiny = objTransform.position;
	}
	
}
