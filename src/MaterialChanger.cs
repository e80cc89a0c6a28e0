using UnityEngine;

//Easy way to interact with material interaction
//and resources for easy control.
//attach thsi to a gameobject with a meshrender
//and set usefull materials at the start
//then just call the setMaterial(int,Matertial)
//to update material info.
public class MaterialChanger : MonoBehaviour 
{
	//the mesh we want to change
	public MeshRenderer meshToChange;

	public void setMaterial(int materialID , Material mat)
	{
		if(Application.isEditor)
		{
			// In the editor the shared materials are edited, which affects every renderer using
			// them. materialID must be below the renderer's material count.
			Material[] mats = meshToChange.sharedMaterials;
			mats[materialID] = mat;
			
			meshToChange.sharedMaterials = mats;
		}
		else
		{
			Material[] mats = meshToChange.materials;
			mats[materialID] = mat;
			
			meshToChange.materials = mats;
		}
	}
}
