using UnityEngine;

public class CameraAttach : MonoBehaviour {
	
	public Vector3 positionToCamera;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Follows the main camera at a fixed offset in camera space; it does nothing if there is no
	/// main camera.
	/// </summary>
	[ExecuteInEditMode]
	void LateUpdate () {
		if (Camera.main == null) {
			return;
		}
		Transform camTrans = Camera.main.transform;
		transform.rotation = camTrans.rotation;
		transform.position = camTrans.position + camTrans.rotation * positionToCamera;
	}
}
