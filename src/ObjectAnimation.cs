/*
 * Base for animations that subclasses start, step each frame and mark ended.
 */
using UnityEngine;

public abstract class ObjectAnimation : MonoBehaviour {
	protected bool isEnded;
	
	public abstract void StartAnimation();
	public abstract void UpdateAnimation();
	
	public bool IsEnded{
		get{return isEnded;}	
	}
}
