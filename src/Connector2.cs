/*
 * Shows a connector as one prebuilt mesh on a single MeshFilter. buildConnector reads direction,
 * orientation and align, picks one of the assigned meshes, and sets the filter transform's local
 * position and rotation outright. Straight runs and crossings shift by the align offset, while
 * curves stay at the origin and express align by choosing the open, plain or closed curved mesh.
 * Start caches the PlayMakerFSM that RestartLevel uses, so RestartLevel must come after Start.
 */
using UnityEngine;

public class Connector2 : MonoBehaviour
{
	public bool activeOnStart = false;
	

	/// <summary>
	/// Used for straight runs and for every crossing, including the PlanetBorder crossing.
	/// </summary>
	public Mesh straighMesh;
	public Mesh curvedMesh;
	/// <summary>
	/// Curved variants are picked by align in the curve branches; which align gets the open or
	/// closed mesh depends on direction and orientation.
	/// </summary>
	public Mesh curvedOpenMesh;
	public Mesh curvedClosedMesh;
	/// <summary>
	/// Straight border bends use borderMesh; ToLeft and ToRight over a planet border use the Right
	/// and Left variants.
	/// </summary>
	public Mesh borderMesh;
	public Mesh borderMeshRight;
	public Mesh borderMeshLeft;
	public Mesh squareBorderMesh;
	public Mesh filletBorderMesh;
	/// <summary>
	/// Must be assigned before buildConnector runs; its transform is what gets positioned and
	/// rotated.
	/// </summary>
	public MeshFilter meshFilter; 
	
	
	/// <summary>
	/// SquareBorder and FilletBorder have meshes only under Straight; with other directions they
	/// leave the mesh and transform as they were.
	/// </summary>
	public enum ConnectorOrientation { Horizontal, Vertical, PlanetBorder, SquareBorder, FilletBorder };
	[HideInInspector]
	public ConnectorOrientation orientation = ConnectorOrientation.Horizontal;
	
	public enum ConnectorAlign { Align1_4, Align2_4, Align3_4 };
	[HideInInspector]
	public ConnectorAlign align = ConnectorAlign.Align2_4;
	
	public enum ConnectorDirection { Straight, Cross, ToLeft, ToRight, FromLeft, FromRight};
	[HideInInspector]
	public ConnectorDirection direction = ConnectorDirection.Straight;
	
	
	
	public Material OnMaterial;
	public Material OffMaterial;
	
	
	private PlayMakerFSM fsm;
	/// <summary>
	/// Refreshed from meshFilter at the start of every build, so it follows whichever filter is
	/// assigned at call time.
	/// </summary>
	private Transform meshTransform;
	
	// Use this for initialization
	void Start () {
		fsm = GetComponent<PlayMakerFSM>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	/// <summary>
	/// Sends RESTARTLEVEL to the FSM cached in Start; fsm is null until Start has run.
	/// </summary>
	public void RestartLevel(){
		fsm.SendEvent("RESTARTLEVEL");
	}

	/// <summary>
	/// Assigns localPosition and localRotation absolutely rather than accumulating rotations, so
	/// repeated calls need no reset. Any combination with no branch, or with an empty branch,
	/// leaves the previous mesh and transform in place.
	/// </summary>
	public void buildConnector()
	{
		meshTransform = meshFilter.transform;
		
		
		float x = 0f;
		// Maps Align1_4, Align2_4 and Align3_4 to x = -0.25, 0 and 0.25. Straight runs and
		// crossings use x; curves ignore it.
		switch (align)
		{
			case ConnectorAlign.Align1_4:
				x = -0.25f;
				break;
			case ConnectorAlign.Align2_4:
				x = 0f;
				break;
			case ConnectorAlign.Align3_4:
				x = 0.25f;
				break;
		}
		
		switch (direction)
		{
            case ConnectorDirection.Straight:
                switch (orientation)	
                {
                    case ConnectorOrientation.Horizontal:
                        meshFilter.mesh = straighMesh;
                        // The align offset moves the straight run sideways along X.
                        meshTransform.localPosition = new Vector3(x, 0, 0);
                        meshTransform.localRotation = Quaternion.Euler(270, 0, 0);
                        break;

                    case ConnectorOrientation.Vertical:
                        meshFilter.mesh = straighMesh;
                        // The vertical run sits at y = -0.5, z = -0.5 and uses 180 degrees about X
                        // instead of 270.
                        meshTransform.localPosition = new Vector3(x, -0.5f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(180, 0, 0);
						

                        break;

                    case ConnectorOrientation.PlanetBorder:
                        meshFilter.mesh = borderMesh;
                        // All three border types share position (x, -0.6, -0.5) and the same
                        // rotation; only the mesh differs.
                        meshTransform.localPosition = new Vector3(x, -0.6f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(270, 0, 0);
                        break;

                    case ConnectorOrientation.SquareBorder:
                        meshFilter.mesh = squareBorderMesh;
                        meshTransform.localPosition = new Vector3(x, -0.6f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(270, 0, 0);
                        break;

                    case ConnectorOrientation.FilletBorder:
                        meshFilter.mesh = filletBorderMesh;
                        meshTransform.localPosition = new Vector3(x, -0.6f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(270, 0, 0);
                        break;
                }
			break;
			
            case ConnectorDirection.Cross:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:
                        meshFilter.mesh = straighMesh;

                        // A crossing turns the straight mesh 90 degrees about Y and moves the
                        // align offset onto Z.
                        meshTransform.localPosition = new Vector3(0, 0, x);
                        meshTransform.localRotation = Quaternion.Euler(270, 90, 0);
                        break;

                    case ConnectorOrientation.Vertical:
                        meshFilter.mesh = straighMesh;

                        // Align moves the vertical crossing up or down: y = -0.5 + x gives -0.75,
                        // -0.5 or -0.25.
                        meshTransform.localPosition = new Vector3(0, -0.5f + x, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(180, 0, 90);
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        meshFilter.mesh = straighMesh;

                        // A fixed pose that ignores align: every align value gives the straight
                        // mesh at (0, -0.18, 0.92), tilted 315 degrees about X.
                        meshTransform.localPosition = new Vector3(0, -0.18f, 0.92f);
                        meshTransform.localRotation = Quaternion.Euler(315, 0, 90);
					
						
                        break;
                }
			break;

			
            case ConnectorDirection.ToLeft:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:

                        // Curves sit at the origin with no x offset because the curve variant
                        // carries the align. Horizontal curves differ only in their Y angle: 90
                        // here, 0 for ToRight, 180 for FromLeft, 270 for FromRight.
                        meshTransform.localPosition = new Vector3(0, 0, 0);
                        meshTransform.localRotation = Quaternion.Euler(270, 90, 0);

                        // For a horizontal left turn, Align1_4 takes the open curve and Align3_4
                        // the closed one. The vertical left turn and the horizontal right turn
                        // reverse this pairing.
                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedOpenMesh;
                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;
                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedClosedMesh;

                                break;
                        }
                        break;

                    case ConnectorOrientation.Vertical:

                        meshTransform.localPosition = new Vector3(0, -0.5f, -0.5f);
                        // Vertical curves share position (0, -0.5, -0.5) and differ only in the Z
                        // angle: -90 here, 180 for ToRight, 0 for FromLeft, 90 for FromRight.
                        meshTransform.localRotation = Quaternion.Euler(180, 0, -90);

                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedClosedMesh;

                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;

                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedOpenMesh;

                                break;
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        // Left and right border bends use their own meshes but reuse the straight
                        // border pose at (x, -0.6, -0.5).
                        meshFilter.mesh = borderMeshLeft;

                        meshTransform.localPosition = new Vector3(x, -0.6f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(270, 0, 0);
                        break;
                }
			break;

			
            case ConnectorDirection.ToRight:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:

                        meshTransform.localPosition = new Vector3(0, 0, 0);
                        meshTransform.localRotation = Quaternion.Euler(270, 0, 0);

                        // Mirrors ToLeft: Align1_4 takes the closed curve and Align3_4 the open
                        // one.
                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedClosedMesh;
                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;

                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedOpenMesh;

                                break;
                        }
                        break;

                    case ConnectorOrientation.Vertical:

                        meshTransform.localPosition = new Vector3(0, -0.5f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(180, 0, 180);

                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedOpenMesh;

                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;

                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedClosedMesh;

                                break;
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        meshFilter.mesh = borderMeshRight;

                        meshTransform.localPosition = new Vector3(x, -0.6f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(270, 0, 0);
                        break;
                }
			break;

			
			case ConnectorDirection.FromLeft:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:

                        meshTransform.localPosition = new Vector3(0, 0, 0);
                        meshTransform.localRotation = Quaternion.Euler(270, 180, 0);

                        // Same align-to-mesh pairing as the horizontal ToLeft case, with only the
                        // Y angle changed.
                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedOpenMesh;
                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;
                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedClosedMesh;

                                break;
                        }
                        break;

                    case ConnectorOrientation.Vertical:

                        meshTransform.localPosition = new Vector3(0, -0.5f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(180, 0, 0);

                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedClosedMesh;

                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;

                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedOpenMesh;

                                break;
                        }
                        break;

                    // Empty branch: the mesh and transform keep whatever the previous build left.
                    case ConnectorOrientation.PlanetBorder:

                        break;
                }
			break;
			
			
			case ConnectorDirection.FromRight:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:

                        meshTransform.localPosition = new Vector3(0, 0, 0);
                        meshTransform.localRotation = Quaternion.Euler(270, 270, 0);

                        // Same align-to-mesh pairing as the horizontal ToRight case, with only the
                        // Y angle changed.
                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedClosedMesh;
                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;
                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedOpenMesh;

                                break;
                        }
                        break;

                    case ConnectorOrientation.Vertical:

                        meshTransform.localPosition = new Vector3(0, -0.5f, -0.5f);
                        meshTransform.localRotation = Quaternion.Euler(180, 0, 90);

                        switch (align)
                        {
                            case ConnectorAlign.Align1_4:
                                meshFilter.mesh = curvedOpenMesh;

                                break;
                            case ConnectorAlign.Align2_4:
                                meshFilter.mesh = curvedMesh;

                                break;
                            case ConnectorAlign.Align3_4:
                                meshFilter.mesh = curvedClosedMesh;

                                break;
                        }
                        break;

                    // Empty branch, as in FromLeft: nothing is changed.
                    case ConnectorOrientation.PlanetBorder:

                        break;
                }
			break;
		}
	}
}
