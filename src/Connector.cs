/*
 * Lays out four copies of one connector mesh under named child containers so they form a straight
 * run, a crossing, a quarter-turn curve or a bend over a border, as chosen by the hidden
 * direction, orientation and align fields. buildConnector is the only method that reads those
 * fields. It resets each container, moves all four to a shared default, then overwrites position
 * and rotation in the branch for the current direction and orientation, and finally turns them
 * around if ReverseDirection is set. Start caches the PlayMakerFSM that RestartLevel sends its
 * event to, so RestartLevel depends on Start having run first.
 */
using UnityEngine;

public class Connector : MonoBehaviour
{
	public bool activeOnStart = false;
	
	/// <summary>
	/// One mesh for all four segments; buildConnector assigns it to each of Mesh1 through Mesh4.
	/// </summary>
	public Mesh connectorMesh;
	
	/// <summary>
	/// Picks the placement within a direction. SquareBorder and FilletBorder have branches only
	/// under Straight; with any other direction the segments keep the default position and identity
	/// rotation set before the direction switch.
	/// </summary>
	public enum ConnectorOrientation { Horizontal, Vertical, PlanetBorder, SquareBorder, FilletBorder };
	[HideInInspector]
	public ConnectorOrientation orientation = ConnectorOrientation.Horizontal;
	
	/// <summary>
	/// Sets the offset across the tile: Align1_4, Align2_4 and Align3_4 become x = -0.25, 0 and
	/// 0.25. Straight runs use x as a sideways shift, crossings move it to Z or Y, and curves use
	/// it to change the arc radius.
	/// </summary>
	public enum ConnectorAlign { Align1_4, Align2_4, Align3_4 };
	[HideInInspector]
	public ConnectorAlign align = ConnectorAlign.Align2_4;
	
	/// <summary>
	/// Together with orientation, selects one branch of the nested switch in buildConnector.
	/// </summary>
	public enum ConnectorDirection { Straight, Cross, ToLeft, ToRight, FromLeft, FromRight};
	[HideInInspector]
	public ConnectorDirection direction = ConnectorDirection.Straight;
	
	/// <summary>
	/// Applied last in buildConnector as a 180 degree turn of every segment about its own Y axis,
	/// after all positions are set, so no segment moves.
	/// </summary>
	[HideInInspector]
	public bool ReverseDirection = false;
	
	public Material OnMaterial;
	/// <summary>
	/// buildConnector gives every segment this material, so each rebuild leaves the connector in
	/// the off state.
	/// </summary>
	public Material OffMaterial;

	/// <summary>
	/// Set in Start from this GameObject; null before Start and when no PlayMakerFSM component is
	/// attached.
	/// </summary>
	private PlayMakerFSM fsm;
	
	// Use this for initialization
	void Start () {
		fsm = GetComponent<PlayMakerFSM>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Passes the restart on as the RESTARTLEVEL event to the FSM cached by Start.
	/// </summary>
	public void RestartLevel(){
		fsm.SendEvent("RESTARTLEVEL");
	}
	

	/// <summary>
	/// Rebuilds the four segments from the current orientation, align and direction, and can be
	/// called again after they change: rotations are reset to identity first, so the cumulative
	/// RotateAround calls below start fresh each time. Every RotateAround call here passes its
	/// angle in radians, which is why degree values go through Mathf.Deg2Rad or are written as
	/// fractions of Mathf.PI. Each branch rotates a segment before positioning it, because the
	/// position is read off the rotated up or right vector.
	/// </summary>
	public void buildConnector()
	{
		// Index 0..3 holds Mesh1Container..Mesh4Container, and every branch iterates in this
		// order, so index i fixes a segment's slot along the run or arc.
		Transform[] meshContainers = new Transform[4];
		//grab the four mesh containers and set their mesh
		for (int i=1; i<=4; i++)
		{
			// FindChild returns null for a missing name, so each container and its Mesh child must
			// exist or the next line throws.
			meshContainers[i-1] = transform.FindChild("Mesh"+i+"Container");
			MeshFilter meshFilter = meshContainers[i-1].transform.FindChild("Mesh"+i).GetComponent<MeshFilter>();
			meshFilter.mesh = connectorMesh;
			meshFilter.renderer.material = OffMaterial;
				
		}
		
		//reset rotation
		for (int i=0; i<4; i++)
		{
			// Needed because the placement code uses RotateAround, which adds to the current
			// rotation; without this reset a second build would stack its rotations on the first.
			meshContainers[i].transform.localRotation = Quaternion.Euler(0,0,0);
		}
		
		
		
		//standard position
		float y = 0;
		// Default local position (x, 0, -0.5) for all four segments. It stays in effect for any
		// direction and orientation pair that has no branch below.
		float z = -0.5f;
		
		//tegel 0 position
		float x = 0f;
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
		
		
		for (int i=0; i<4; i++){
			meshContainers[i].transform.localPosition = new Vector3(x,y+0,z) ;
		}
		
	
		//straight horizontal 
		// 4 pivots next to each other

		switch (direction)
		{
            case ConnectorDirection.Straight:
                switch (orientation)	
                {
                    case ConnectorOrientation.Horizontal:
                        // Segments sit end to end along Z at -0.375, -0.125, 0.125 and 0.375, the
                        // centres of four 0.25-long slices of -0.5..0.5, all shifted sideways by
                        // x.
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.localPosition = new Vector3(x, y + 0, -0.375f + i*0.25f);
                        }
                        break;

                    case ConnectorOrientation.Vertical:
                        for (int i = 0; i < 4; i++)
                        {
                            // Tipped -90 degrees about the connector's right axis, then stacked
                            // along Y at -0.875, -0.625, -0.375 and -0.125 with z = -0.5, centres
                            // 0.25 apart.
                            meshContainers[i].transform.RotateAround(transform.right, -Mathf.PI / 2);
                            meshContainers[i].transform.localPosition = new Vector3(x, y - 0.875f + i * 0.25f, z + 0);
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            //rotate
                            meshContainers[i].transform.RotateAround(transform.right, 22.5f * Mathf.Deg2Rad * (0.5f + 1f * i));

                            // Puts the segment on an arc of radius 0.6 around (x, -0.6, 0.5). The
                            // inverse parent rotation turns the segment's world up vector back
                            // into the connector's frame, and that vector times 0.6 is added to
                            // the centre.
                            Vector3 position = new Vector3(x, y - 0.6f, z + 1f) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.up * 0.6f;

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.SquareBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            Vector3 position = new Vector3();

                            // The first two segments lie flat along Z at 0.625 and 0.925. The last
                            // two are turned 90 degrees about right and stacked on Y at -0.475 and
                            // -0.175 with z = 1.1, forming a square corner.
                            if (i < 2)
                            {
                                position = new Vector3(x, y, z + 1f + i * 0.3f + 0.125f);
                            }
                            else
                            {
                                meshContainers[i].transform.RotateAround(transform.right, Mathf.PI / 2);
                                position = new Vector3(x, y - 0.475f + (i - 2) * 0.3f, z + 1.6f);
                            }




                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    // Identical to SquareBorder, step for step.
                    case ConnectorOrientation.FilletBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            Vector3 position = new Vector3();

                            if (i < 2)
                            {
                                position = new Vector3(x, y, z + 1f + i * 0.3f + 0.125f);
                            }
                            else
                            {
                                meshContainers[i].transform.RotateAround(transform.right, Mathf.PI / 2);
                                position = new Vector3(x, y - 0.475f + (i - 2) * 0.3f, z + 1.6f);
                            }

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;
                }
			break;
			
            case ConnectorDirection.Cross:
                // Has branches only for Horizontal, Vertical and PlanetBorder; other orientations
                // keep the default placement.
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:
                        for (int i = 0; i < 4; i++)
                        {
                            // Turned 90 degrees about up so the run points along X. The segments
                            // take X slots -0.375..0.375, and the align offset moves to Z.
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.PI / 2);
                            Vector3 position = new Vector3(-0.375f + i * 0.25f, y, x);
                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.Vertical:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.PI / 2);
                            meshContainers[i].transform.RotateAround(transform.right, -Mathf.PI / 2);
                            // The same X run, also tipped -90 degrees about right. Align now
                            // shifts the height: y = -0.5 + x gives -0.75, -0.5 or -0.25.
                            Vector3 position = new Vector3(-0.375f + i * 0.25f, y - 0.5f + x, z + 0);
                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            //rotate in y to direction
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.PI / 2);

                            //rotate in x
                            switch (align)
                            {
                                case ConnectorAlign.Align1_4:
                                    //rotatie hoek
                                    meshContainers[i].transform.RotateAround(transform.right, 22.5f * Mathf.Deg2Rad * 1f);
                                    break;
                                case ConnectorAlign.Align2_4:
                                    meshContainers[i].transform.RotateAround(transform.right, 22.5f * Mathf.Deg2Rad * 2f);
                                    break;
                                case ConnectorAlign.Align3_4:
                                    meshContainers[i].transform.RotateAround(transform.right, 22.5f * Mathf.Deg2Rad * 3f);
                                    break;
                            }


                            // The same 0.6-radius arc as the straight PlanetBorder case, except
                            // each segment keeps its own X slot and x is not used.
                            Vector3 position = new Vector3(-0.375f + i * 0.25f, 0 - 0.6f, z + 1f) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.up * 0.6f;
                            meshContainers[i].transform.localPosition = position;

                        }
                    break;
                }
			break;

			
            case ConnectorDirection.ToLeft:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:
                        for (int i = 0; i < 4; i++)
                        {
                            // Segment i turns by -(11.25 + 22.5 i) degrees about up: -11.25,
                            // -33.75, -56.25 and -78.75, the centres of four steps through a
                            // quarter turn.
                            meshContainers[i].transform.RotateAround(transform.up, -Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            // Places the segment on an arc around the corner point (-0.5, 0,
                            // -0.5), at distance 0.5 + x along its rotated right axis. Align1_4,
                            // Align2_4 and Align3_4 therefore give radii 0.25, 0.5 and 0.75; for
                            // example, Align2_4 with i = 0 puts the segment 0.5 from the corner at
                            // -11.25 degrees.
                            Vector3 position = new Vector3(-0.5f, y + 0, z +0) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f + x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.Vertical:
                        for (int i = 0; i < 4; i++)
                        {
                            // The same quarter-turn arc, plus a -90 degree tip about right,
                            // centred on (-0.5, -1, -0.5).
                            meshContainers[i].transform.RotateAround(transform.up, -Mathf.Deg2Rad * (11.25f + 22.5f * i));
                            meshContainers[i].transform.RotateAround(transform.right, -Mathf.PI / 2);

                            Vector3 position = new Vector3(-0.5f, y - 1f, z + 0) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f + x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, -Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            // This first placement supplies only the X coordinate; Y and Z are
                            // replaced after the tilt below.
                            Vector3 position = new Vector3(-0.5f, y - 1f, z + 0) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f + x);
                            meshContainers[i].transform.localPosition = position;

                            // The tilt steps are a quarter, half and three quarters of 22.5
                            // degrees (5.625, 11.25, 16.875) for Align1_4, Align2_4 and Align3_4,
                            // pairing the smallest steps with the smallest arc radius of 0.25.
                            switch (align)
                            {
                                case ConnectorAlign.Align1_4:
                                    meshContainers[i].transform.RotateAround(transform.right, Mathf.Deg2Rad * (2.3125f + 5.625f * i));
                                    break;

                                case ConnectorAlign.Align2_4:
                                    meshContainers[i].transform.RotateAround(transform.right, Mathf.Deg2Rad * (5.625f + 11.25f * i));
                                    break;

                                case ConnectorAlign.Align3_4:
                                    meshContainers[i].transform.RotateAround(transform.right, Mathf.Deg2Rad * (7.8375f + 16.875f * i));
                                    break;
                            }

                            // Keeps the arc's X and puts Y and Z on the 0.6-radius border arc
                            // around (y - 0.6, z + 1), read from the tilted up vector.
                            position = new Vector3(meshContainers[i].transform.localPosition.x, y-0.6f, z +1) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.up * 0.6f;
                            meshContainers[i].transform.localPosition = position;
                        }
                        break;
                }
			break;

			
            case ConnectorDirection.ToRight:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            // Mirror of ToLeft: positive turns, the corner at (0.5, 0, -0.5), and
                            // the segment pulled back along right by 0.5 - x. Align1_4 now gives
                            // the largest radius, 0.75, and Align3_4 the smallest, 0.25.
                            Vector3 position = new Vector3(0.5f, y + 0, z + 0) - Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f - x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.Vertical:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.Deg2Rad * (11.25f + 22.5f * i));
                            meshContainers[i].transform.RotateAround(transform.right, -Mathf.PI / 2);

                            // The same mirrored arc tipped -90 degrees about right, centred on
                            // (0.5, -1, -0.5).
                            Vector3 position = new Vector3(0.5f, y - 1f, z + 0) - Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f - x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            Vector3 position = new Vector3(0.5f, y + 0, z + 0) - Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f - x);
                            meshContainers[i].transform.localPosition = position;

                            // The align order is swapped relative to ToLeft so that the smallest
                            // tilt steps still go with the smallest radius, which here belongs to
                            // Align3_4.
                            switch (align)
                            {
                                case ConnectorAlign.Align3_4:
                                    meshContainers[i].transform.RotateAround(transform.right, Mathf.Deg2Rad * (2.3125f + 5.625f * i));
                                    break;

                                case ConnectorAlign.Align2_4:
                                    meshContainers[i].transform.RotateAround(transform.right, Mathf.Deg2Rad * (5.625f + 11.25f * i));
                                    break;

                                case ConnectorAlign.Align1_4:
                                    meshContainers[i].transform.RotateAround(transform.right, Mathf.Deg2Rad * (7.8375f + 16.875f * i));
                                    break;
                            }

                            // As in ToLeft, only X survives from the arc placement; Y and Z come
                            // from the 0.6-radius border arc.
                            position = new Vector3(meshContainers[i].transform.localPosition.x, y - 0.6f, z + 1) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.up * 0.6f;
                            meshContainers[i].transform.localPosition = position;
                        }
                        break;
                }
			break;

			
			case ConnectorDirection.FromLeft:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            // Turns positively like ToRight, but centres the arc on (-0.5, 0, 0.5)
                            // at the far edge, with radius 0.5 + x as in ToLeft.
                            Vector3 position = new Vector3(-0.5f, y + 0, z + 1) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f + x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.Vertical:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.Deg2Rad * (11.25f + 22.5f * i));
                            meshContainers[i].transform.RotateAround(transform.right, -Mathf.PI / 2);

                            // The vertical variant tips -90 degrees about right and moves the arc
                            // centre to (-0.5, 0, -0.5).
                            Vector3 position = new Vector3(-0.5f, y, z + 0) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f + x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            Vector3 position = new Vector3(-0.5f, y, z + 0) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f + x);
                            meshContainers[i].transform.localPosition = position;

                            switch (align)
                            {
                                case ConnectorAlign.Align1_4:
                                    // The tilt is 90 degrees minus the ToLeft value, so it counts
                                    // down from near 90 instead of up from near 0. Align2_4 gives
                                    // 84.375, 73.125, 61.875 and 50.625 degrees for i = 0..3.
                                    meshContainers[i].transform.RotateAround(transform.right, -Mathf.Deg2Rad * (2.3125f + 5.625f * i - 90));
                                    break;

                                case ConnectorAlign.Align2_4:
                                    meshContainers[i].transform.RotateAround(transform.right, -Mathf.Deg2Rad * (5.625f + 11.25f * i - 90));
                                    break;

                                case ConnectorAlign.Align3_4:
                                    meshContainers[i].transform.RotateAround(transform.right, -Mathf.Deg2Rad * (7.8375f + 16.875f * i - 90));
                                    break;
                            }
                            position = new Vector3(meshContainers[i].transform.localPosition.x, y - 0.6f, z + 1) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.up * 0.6f;
                            meshContainers[i].transform.localPosition = position;
                        }
                        break;
                }
			break;
			
			
			case ConnectorDirection.FromRight:
                switch (orientation)
                {
                    case ConnectorOrientation.Horizontal:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, -Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            // Mirror of FromLeft: negative turns, the corner at (0.5, 0, 0.5), and
                            // radius 0.5 - x, so Align1_4 gives 0.75 and Align3_4 gives 0.25.
                            Vector3 position = new Vector3(0.5f, y + 0, z + 1) - Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f - x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.Vertical:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, -Mathf.Deg2Rad * (11.25f + 22.5f * i));
                            meshContainers[i].transform.RotateAround(transform.right, -Mathf.PI / 2);

                            // The vertical variant tips -90 degrees about right with the arc
                            // centre at (0.5, 0, -0.5).
                            Vector3 position = new Vector3(0.5f, y, z + 0) - Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f - x);

                            meshContainers[i].transform.localPosition = position;
                        }
                        break;

                    case ConnectorOrientation.PlanetBorder:
                        for (int i = 0; i < 4; i++)
                        {
                            meshContainers[i].transform.RotateAround(transform.up, -Mathf.Deg2Rad * (11.25f + 22.5f * i));

                            Vector3 position = new Vector3(0.5f, y, z + 0) - Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.right * (0.5f - x);
                            meshContainers[i].transform.localPosition = position;

                            // Uses the same 90-degree-complement tilts as FromLeft, with the align
                            // order swapped as in ToRight.
                            switch (align)
                            {
                                case ConnectorAlign.Align3_4:
                                    meshContainers[i].transform.RotateAround(transform.right, -Mathf.Deg2Rad * (2.3125f + 5.625f * i - 90));
                                    break;

                                case ConnectorAlign.Align2_4:
                                    meshContainers[i].transform.RotateAround(transform.right, -Mathf.Deg2Rad * (5.625f + 11.25f * i - 90));
                                    break;

                                case ConnectorAlign.Align1_4:
                                    meshContainers[i].transform.RotateAround(transform.right, -Mathf.Deg2Rad * (7.8375f + 16.875f * i - 90));
                                    break;
                            }

                            position = new Vector3(meshContainers[i].transform.localPosition.x, y - 0.6f, z + 1) + Quaternion.Inverse(meshContainers[i].transform.parent.rotation) * meshContainers[i].transform.up * 0.6f;
                            meshContainers[i].transform.localPosition = position;
                        }
                        break;
                }
			break;
		}
		
		// Runs after every branch, so it applies to all directions and orientations, including
		// combinations left at the default position.
		if (ReverseDirection)
		{
			for (int i=0; i<4; i++){
				// A 180 degree turn about the segment's own Y axis in Space.Self reverses the
				// segment's facing but leaves its position and slot order unchanged.
				meshContainers[i].Rotate(new Vector3(0,180,0), Space.Self);
			}
		}
	}
}
