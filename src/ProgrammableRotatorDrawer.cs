/*
 * Draws the ProgrammableRotator's axis as a two-point line centred on its target, and puts two
 * indicator transforms at the line's ends, turned toward this object.
 */
using UnityEngine;

[RequireComponent(typeof (ProgrammableRotator))]
[RequireComponent(typeof (LineRenderer))]
public class ProgrammableRotatorDrawer : MonoBehaviour
{
	public float axisLength;

	public MultiTeleport.TeleportSymbol symbol = MultiTeleport.TeleportSymbol.OctoStar;

	public int SymbolToInt
	{
		get { return (int) symbol; }
	}

	public Transform rotatorIndicator1;
	public Transform rotatorIndicator2;

	private LineRenderer lineRender;
	private ProgrammableRotator rotator;

	// Use this for initialization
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
		if (rotator == null)
		{
			rotator = GetComponent<ProgrammableRotator>();
		}

		lineRender.SetVertexCount(2);

		// Each end sits half of axisLength along the normalized axis from the target offset; for
		// example, axisLength 4 and axis (0, 3, 0) put the ends 2 units above and below.
		Vector3 targetPos = rotator.target.position - transform.position;
		Vector3 rotationAxis = rotator.rotationAxis;

		lineRender.SetPosition(0, (targetPos + rotationAxis.normalized*0.5f*axisLength));
		lineRender.SetPosition(1, (targetPos - rotationAxis.normalized*0.5f*axisLength));

		rotatorIndicator1.localPosition = targetPos + rotationAxis.normalized*0.5f*axisLength;
		rotatorIndicator2.localPosition = targetPos - rotationAxis.normalized*0.5f*axisLength;

		// Both indicators point their forward axis at this object's position.
		rotatorIndicator1.LookAt(transform);
		rotatorIndicator2.LookAt(transform);
	}
}
