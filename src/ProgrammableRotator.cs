/*
 * Turns target about rotationAxis toward targetAngle at rotationSpeed degrees per second, setting
 * its local rotation from angle each frame. On arrival it snaps to targetAngle, cycles every
 * collider under this object off and on, and plays planetNotification through the shared gamepad
 * notification player. Colliders are gathered once in Start by walking all descendants.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgrammableRotator : MonoBehaviour {
	public Transform target;
	public float rotationSpeed;
	public float angle, targetAngle;
	public Vector3 rotationAxis;
	
	public AudioSource changeSound;
    public GamepadNotification planetNotification;

	private Transform thisTransform;
	private float angleOffset;
	private List<Collider> childColliders;
	
	void Start () {
		thisTransform = transform;
		
		setInitialPos();
		
		StoreChildColliders();
	}
	
	private void StoreChildColliders(){
		childColliders = new List<Collider>();
		StoreColliders(transform);

        Debug.Log("Stored: " + childColliders.Count);

	}
	
	/// <summary>
	/// Depth first: each child's collider, then its own descendants; this object's own collider is
	/// not included.
	/// </summary>
	private void StoreColliders(Transform parent){
		for (int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild(i);
			if(child.collider != null){
				childColliders.Add(child.collider);
			}
			StoreColliders(child);
			
			
		}
	}
	
	private void ResetColliders(){
		for (int i = 0; i < childColliders.Count; i++) {
			Collider col = childColliders[i];
			// Flipping enabled twice leaves each collider as it was while passing it through the
			// opposite state.
			col.enabled = !col.enabled;
			col.enabled = !col.enabled;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once angle equals targetAngle nothing happens; setting a new targetAngle from outside
		// starts motion again.
		if(angle != targetAngle){
			angleOffset = Time.deltaTime * rotationSpeed;
			float difference = Mathf.Abs(targetAngle) - Mathf.Abs(angle);
			
			if(angle > targetAngle){
				angleOffset *= -1;
				angle += angleOffset;
				if(angle < targetAngle){
					angleOffset += difference;
					angle = targetAngle;
					ResetColliders();

                    GamepadNotificationPlayer.Player.PlayNotification(planetNotification);
				}
			}else if(angle < targetAngle){
				angle += angleOffset;
				if(angle > targetAngle){
					angleOffset -= difference;
					angle = targetAngle;
					ResetColliders();

                    GamepadNotificationPlayer.Player.PlayNotification(planetNotification);
				}
			}


            
			UpdatePosition();
		}
	}
	
	
	/// <summary>
	/// Sets the same rotation as UpdatePosition; Start uses it before any Update runs.
	/// </summary>
	public void setInitialPos(){
		target.localRotation = Quaternion.AngleAxis (angle, rotationAxis);
	}
	
	public void UpdatePosition(){
		target.localRotation = Quaternion.AngleAxis (angle, rotationAxis);
	}
	
	/// <summary>
	/// Jumps straight to the target with no collider cycling or notification.
	/// </summary>
	public void RestoreAfterRestart(){
		angle = targetAngle;
		setInitialPos();
	}
	
}
