/*
 * Switches a light barrier tower between six shapes. updateTowerModel picks the mesh, places and
 * turns the model, moves and scales the model's parent, then sets this object's box collider, tag
 * and layer. Half, Ground and GroundFull towers get a disabled collider, no tag and the Default
 * layer. The two full towers keep an enabled collider tagged ColliderObject on the WorldColliders
 * layer.
 */
using UnityEngine;

public class LightBarrierTower : MonoBehaviour {

	public enum TowerType { VerticalHalf, VerticalFull, HorizontalHalf, HorizontalFull, Ground, GroundFull };

	/// <summary>
	/// Both this transform and its parent are moved by updateTowerModel, so the MeshFilter must sit
	/// under a parent transform.
	/// </summary>
	public MeshFilter TowerMesh;

	public Mesh HalfVerticalTower;
	public Mesh FullVerticalTower;
	public Mesh HalfHorizontalTower;
	public Mesh FullHorizontalTower;

	public TowerType towerType;

	/// <summary>
	/// The type is stored before the switch so that towerType always names the model being shown.
	/// An enum value outside the six named ones leaves the mesh and transforms untouched but still
	/// reaches the full-tower collider branch below.
	/// </summary>
	public void updateTowerModel(TowerType type) {
		towerType = type;
		switch(towerType) {
			case TowerType.VerticalFull:
				TowerMesh.mesh = FullVerticalTower;
				TowerMesh.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				TowerMesh.transform.localRotation = Quaternion.Euler(-90.0f, 90.0f, 0.0f);
				TowerMesh.transform.parent.localPosition = Vector3.zero;
				// Vertical towers stretch the parent 3.5 times along x and z, while horizontal
				// ones stretch y and z instead.
				TowerMesh.transform.parent.localScale = new Vector3(3.5f, 1.0f, 3.5f);
				break;			
			case TowerType.VerticalHalf:
				TowerMesh.mesh = HalfVerticalTower;
				TowerMesh.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				TowerMesh.transform.localRotation = Quaternion.Euler(-90.0f, 90.0f, 0.0f);
				// A half tower moves its parent -0.7 along z compared with its full counterpart;
				// horizontal towers also lift the parent 0.5 along y.
				TowerMesh.transform.parent.localPosition = new Vector3(0.0f, 0.0f, -0.7f);
				TowerMesh.transform.parent.localScale = new Vector3(3.5f, 1.0f, 3.5f);
				break;
			case TowerType.HorizontalFull:
				TowerMesh.mesh = FullHorizontalTower;
				TowerMesh.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				TowerMesh.transform.localRotation = Quaternion.Euler(-90.0f, 90.0f, 0.0f);
				TowerMesh.transform.parent.localPosition = new Vector3(0.0f, 0.5f, 0.0f);
				TowerMesh.transform.parent.localScale = new Vector3(1.0f, 3.5f, 3.5f);
				break;
			case TowerType.HorizontalHalf:
				TowerMesh.mesh = HalfHorizontalTower;
				TowerMesh.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				TowerMesh.transform.localRotation = Quaternion.Euler(-90.0f, 90.0f, 0.0f);
				TowerMesh.transform.parent.localPosition = new Vector3(0.0f, 0.5f, -0.7f);
				TowerMesh.transform.parent.localScale = new Vector3(1.0f, 3.5f, 3.5f);
				break;
			case TowerType.Ground:
				// Ground reuses the half horizontal mesh, lowers it by 0.05 and turns it -90
				// degrees about z instead of using the shared (-90, 90, 0) rotation, and it leaves
				// the parent at unit scale.
				TowerMesh.mesh = HalfHorizontalTower;
				TowerMesh.transform.localPosition = new Vector3(0.0f, -0.05f, 0.0f);
				TowerMesh.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
				TowerMesh.transform.parent.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				TowerMesh.transform.parent.localScale = Vector3.one;
				break;	
			case TowerType.GroundFull:
				// GroundFull reuses the full horizontal mesh with its parent raised 1.0 and left
				// unscaled.
				TowerMesh.mesh = FullHorizontalTower;
				TowerMesh.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				TowerMesh.transform.localRotation = Quaternion.Euler(-90.0f, 90.0f, 0.0f);
				TowerMesh.transform.parent.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
				TowerMesh.transform.parent.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				break;
		}

		if(towerType == TowerType.HorizontalHalf || towerType == TowerType.VerticalHalf || 
			towerType == TowerType.Ground || towerType == TowerType.GroundFull) {

			// The box is still resized below although the collider is switched off, so its shape
			// matches the model.
			collider.enabled = false;
			tag = "Untagged";
			gameObject.layer = LayerMask.NameToLayer("Default");
			// The object's collider must be a BoxCollider; otherwise the as-cast yields null and
			// setting center throws.
			if(towerType == TowerType.VerticalHalf) {
				(collider as BoxCollider).center = new Vector3(0.0f, 0.5f, -0.5f);
				(collider as BoxCollider).size = new Vector3(0.5f, 1.0f, 0.15f);
			}
			else if(towerType == TowerType.HorizontalHalf) {
				(collider as BoxCollider).center = new Vector3(0.0f, 0.5f, -0.5f);
				(collider as BoxCollider).size = new Vector3(1.0f, 0.5f, 0.15f);
			}
			else if(towerType == TowerType.Ground) {
				(collider as BoxCollider).center = new Vector3(0.0f, 0.05f, 0.0f);
				(collider as BoxCollider).size = new Vector3(1.0f, 0.1f, 0.2f);
			}
			else {//GroundFull
				(collider as BoxCollider).center = new Vector3(0.0f, 1.0f, 0.0f);
				(collider as BoxCollider).size = new Vector3(1.0f, 0.2f, 0.2f);
			}
		}
		else {
			// Full towers get a box 0.5 deep on z, where the half towers get only 0.15.
			collider.enabled = true;
			tag = "ColliderObject";
			gameObject.layer = LayerMask.NameToLayer("WorldColliders");
			if(towerType == TowerType.VerticalFull) {
				(collider as BoxCollider).center = new Vector3(0.0f, 0.5f, 0.0f);
				(collider as BoxCollider).size = new Vector3(0.5f, 1.0f, 0.5f);
			}
			else {//HorizontalFull
				(collider as BoxCollider).center = new Vector3(0.0f, 0.5f, 0.0f);
				(collider as BoxCollider).size = new Vector3(1.0f, 0.5f, 0.5f);
			}
		}
	}
}
