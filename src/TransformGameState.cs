/*
 * Saves and restores this object's local position, rotation and scale, each only when its flag is
 * set. The flags must not change between save and restore: a flag turned on in between makes
 * restore write a default value, such as a zero scale.
 */
using UnityEngine;

public class TransformGameState : ObjectGameState
{
	public bool saveTransform;
	public bool saveRotation;
	public bool saveScale;
	
	private Vector3 position;
	private Quaternion rotation;
	private Vector3 scale;
	
	Transform trans;
	
	protected override void Init()
	{
		trans = transform;
	}
	
	protected override void SaveInitialState ()
	{
		if(saveTransform) {
			position = trans.localPosition;
		}
		if(saveRotation) {
			rotation = trans.localRotation;
		}
		if(saveScale) {
			scale = trans.localScale;
		}
	}
	
	protected override void RestoreInitialState ()
	{
		if(saveTransform) {
			trans.localPosition = position;
		}
		if(saveRotation) {
			trans.localRotation = rotation;
		}
		if(saveScale) {
			trans.localScale = scale;
		}
	}
}
