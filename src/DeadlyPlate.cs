using UnityEngine;

public class DeadlyPlate : MonoBehaviour 
{
    public bool isDeadly;
    public Material nonDeadlyMaterial;
    public Material deadlyMaterial;
    public MeshRenderer plateMesh;

	// Use this for initialization
	void Start () 
    {
	  
	}

	// Update is called once per frame
	void Update () 
    {
	  
	}

    /// <summary>
    /// Call after changing isDeadly; the material is not refreshed by itself.
    /// </summary>
    public void UpdateMaterials()
    {
        if (isDeadly)
        {
            plateMesh.material = deadlyMaterial;
            return;
        }
        plateMesh.material = nonDeadlyMaterial;
    }
}
