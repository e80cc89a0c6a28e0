using UnityEngine;

//this script turns the object to face towards the camera.
[ExecuteInEditMode]
public class Billboard : MonoBehaviour 
{
	//if FollowCamY is true, the object faces the camera keeping the camera's up direction.
	//otherwise it will free rotate
	public bool FollowCamY;
	private Transform MainCamera;
	Transform thisTrans;

	void Start()
	{
		init();
	}
	
	void init()
	{
		thisTrans = transform;
	}
	
	[ExecuteInEditMode]
	void LateUpdate () 
	{
		// Initialises again when Start has not run, as can happen in edit mode.
		if(thisTrans == null)
		{
			init();
		}
		
		if(Camera.mainCamera == null)
		{
			return;
		}
		//first get us a reference for the camera
		MainCamera = Camera.mainCamera.transform;
		
		//look at the camera, using the camera's up vector if requested
		if(FollowCamY)
		{
			// LookAt points local +Z at the camera, and passing the camera's up keeps the sprite's
			// roll matched to the camera.
			thisTrans.LookAt(MainCamera,MainCamera.up);
		}
		else
		{
			thisTrans.LookAt(MainCamera);
		}
	}
}
