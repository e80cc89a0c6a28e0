using UnityEngine;

public class ConstellationPoint : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
    {
	  
	}

	// Update is called once per frame
	void Update () 
    {
	  
	}

    /// <summary>
    /// Marks each point with a radius 3 sphere so it can be seen while editing.
    /// </summary>
    void OnDrawGizmos() 
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 3f);
    }
}
