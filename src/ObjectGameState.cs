/*
 * Base class for per-object level restarts. Start caches the collider and runs the subclass Init.
 * SaveInitialLevelState records the collider's enabled flag and the subclass state.
 * RestoreInitialLevelState stages that flag and restores the subclass state, but the flag reaches
 * the collider only through ActivateColliders; DeactivateColliders switches the collider off.
 */
using UnityEngine;

public abstract class ObjectGameState : MonoBehaviour
{
	Collider col;
	void Start() {
		col = collider;
		Init();
	}
	protected abstract void Init();
	
	bool initialColEnabled;
	bool colActivation;
	
	public void SaveInitialLevelState() {
		if(col != null) {
			initialColEnabled = col.enabled;
		}
		SaveInitialState();
	}
	
	protected abstract void SaveInitialState();
	
	public void RestoreInitialLevelState() {
		if(col != null) {
			colActivation = initialColEnabled;
		}
		RestoreInitialState();
	}
	
	public void DeactivateColliders() {
		if(col != null) {
			col.enabled = false;
		}
	}
	
	public void ActivateColliders() {
		if(col != null) {
			col.enabled = colActivation;
		}
	}
	
	protected abstract void RestoreInitialState();
}
