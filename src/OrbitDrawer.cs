/*
 * Draws the PlanetOrbiter's elliptical path on the attached LineRenderer, then asks the orbiter to
 * update its position.
 */
using UnityEngine;

//this script draws an orbit on the attached lineRenderer

[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(PlanetOrbiter))]
public class OrbitDrawer : MonoBehaviour 
{
	public int orbitPoints;
	private LineRenderer lineRender;
	private PlanetOrbiter orbiter;
	
	void Start () 
	{
		MakeLines();
	}
	
	public void MakeLines()
	{
		if(lineRender == null)
		{
			lineRender = GetComponent<LineRenderer>();
		}
		if(orbiter == null)
		{
			orbiter = GetComponent<PlanetOrbiter>();
		}
		
		lineRender.SetVertexCount(orbitPoints+1);
		float theta_scale = (2.0f*Mathf.PI)/orbitPoints;
		
		// Runs orbitPoints+1 times so the last vertex, at angle 2π, repeats the first and closes
		// the loop; for example, 4 points give 5 vertices.
		for(int i = 0 ; i <= orbitPoints ; i++)
		{
			float x = Mathf.Sin(theta_scale*i)*orbiter.minorRadius;
			float z = Mathf.Cos(theta_scale*i)*orbiter.mayorRadius;
			lineRender.SetPosition(i,new Vector3(x,0,z));
		}
		
		orbiter.UpdatePosition();
	}
}
