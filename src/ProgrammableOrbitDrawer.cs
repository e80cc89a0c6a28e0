/*
 * Draws a closed circle of the ProgrammableOrbiter's radius on the attached LineRenderer, and
 * exposes its teleport symbol as an int.
 */
using UnityEngine;

//this script draws an orbit on the attached lineRenderer

[RequireComponent(typeof (LineRenderer))]
[RequireComponent(typeof (ProgrammableOrbiter))]
public class ProgrammableOrbitDrawer : MonoBehaviour
{
	public int orbitPoints;
	public MultiTeleport.TeleportSymbol symbol = MultiTeleport.TeleportSymbol.OctoStar;

	public int SymbolToInt
	{
		get { return (int)symbol; }
	}

	private LineRenderer lineRender;
	private ProgrammableOrbiter orbiter;

	void Start()
	{
		MakeLines();
	}

	public void MakeLines()
	{
		if (lineRender == null)
		{
			lineRender = GetComponent<LineRenderer>();
		}
		if (orbiter == null)
		{
			orbiter = GetComponent<ProgrammableOrbiter>();
		}

		lineRender.SetVertexCount(orbitPoints + 1);
		// With 8 points and radius 2 the step is π/4, so vertex 2 lands at (2, 0, 0) and vertex 8
		// returns to (0, 0, 2), closing the circle.
		float theta_scale = (2.0f * Mathf.PI) / orbitPoints;

		for (int i = 0; i <= orbitPoints; i++)
		{
			float x = Mathf.Sin(theta_scale * i) * orbiter.radius;
			float z = Mathf.Cos(theta_scale * i) * orbiter.radius;
			lineRender.SetPosition(i, new Vector3(x, 0, z));
		}
	}
}
