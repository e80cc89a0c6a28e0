/*
 * Configures one laser activator tower from its type and mode, and keeps its LaserActivator in
 * step. OnlyActivator chooses between two sets of materials, sounds and meshes: one for activators
 * and one for behavior changers. Start gives the chosen materials and sounds to activatorScript
 * and puts it in the off state, or the on state when spotted. RestoreAfterRestart repeats that
 * reset and sends RESTARTLEVEL to the PlayMakerFSM. UpdateMeshes rebuilds the visible geometry for
 * activatorType.
 */
using UnityEngine;

public class LaserActivatorTower : MonoBehaviour
{
	/// <summary>
	/// The numeric values are set explicitly because intType exposes them as 0 to 3.
	/// </summary>
	public enum ActivatorType
	{GroundTower=0,Wall=1,Grounded=2,ExternalWall=3}

	public bool isActive=true;
	public bool spotted;
	public bool dynamic;

	public ActivatorType activatorType;
	public Mesh ActivatorReceiverMesh;
	public Mesh wallActivatorReceiverMesh;

	public Mesh activatorAnchorMesh;
	public Mesh wallActivatorAnchorMesh;

	public Mesh torusActivatorMesh;

	public Mesh activatorDoorMesh;

	public Mesh ChangerReceiverMesh;
	public Mesh wallChangerReceiverMesh;

	public Mesh changerAnchorMesh;
	public Mesh wallChangerAnchorMesh;

	public Mesh torusChangerMesh;

	public Mesh behaviorDoorMesh;

	public Renderer doorRenderer;

	public Transform receiverMeshContainer;
	public Transform anchorMeshContainer;
	public Transform torusMeshContainer;	
	public Transform doorMeshContainer;
	
	public Transform ActivatorSensor;
	public Transform ReceiverTransform;
	public Transform TowerTransform;

	

	public LaserActivator activatorScript;

	public Material ActivatorOnMaterial;
	public Material ActivatorOffMaterial;

	public Material BehaviorOnMaterial;
	public Material BehaviorOffMaterial;

	public AudioSource ActivatorOnSound;
	public AudioSource ActivatorOffSound;

	public AudioSource BehaviorOnSound;
	public AudioSource BehaviorOffSound;
	public bool OnlyActivator;

    
    /// <summary>
    /// This is fetched lazily in RestoreAfterRestart rather than in Start.
    /// </summary>
    PlayMakerFSM fsm;

	void Start ()
	{

		// The same choice of material set is made again in UpdateMeshes, so both places must agree
		// on OnlyActivator.
		if (OnlyActivator)
		{
			
			activatorScript.onMaterial=ActivatorOnMaterial;
			activatorScript.offMaterial=ActivatorOffMaterial;
			doorRenderer.material=ActivatorOffMaterial;		
			activatorScript.rayHitSound = ActivatorOnSound;
			activatorScript.rayExitsound = ActivatorOffSound;
			
		}else
		{
			
			activatorScript.onMaterial=BehaviorOnMaterial;
			activatorScript.offMaterial=BehaviorOffMaterial;
			doorRenderer.material=BehaviorOffMaterial;			
			activatorScript.rayHitSound = BehaviorOnSound;
			activatorScript.rayExitsound = BehaviorOffSound;
			
		}
		// This must follow the assignments above, because SetMaterials reads the offMaterial just
		// given to activatorScript.
		activatorScript.SetMaterials();
		// An unspotted tower is left in the off state set by SetMaterials; StartOff is not called
		// here.
		if (spotted)
		{
			activatorScript.StartOn();
		}
	}

    /// <summary>
    /// Restaura los valores de inicio del objeto tras el reinicio de nivel.
    /// </summary>
    public void RestoreAfterRestart()
    {
        if (fsm==null)
        {
            fsm=GetComponent<PlayMakerFSM>();
        }
        // spotted sets the restart state in the same way as in Start. Here StartOff is called
        // explicitly, which clears any hit and activation left from play.
        if (spotted) 
        {
            activatorScript.StartOn();
        } 
        else 
        {
            activatorScript.StartOff();
        }

        // The state machine is told about the restart after the activator has been reset.
        fsm.SendEvent("RESTARTLEVEL");
    }

	// Update is called once per frame
	void Update () 
    {
	}

	public int intType
	{
		get
		{
			return (int)activatorType;
		}
	}

	/// <summary>
	/// Each case positions TowerTransform, chooses anchor and receiver meshes for the type, and
	/// sets the off material on all four parts. It then places the sensor and receiver and enables
	/// or disables the root collider. Torus and door meshes depend only on OnlyActivator. All parts
	/// start with the off material, and the on look comes later from LaserActivator.
	/// </summary>
	public void UpdateMeshes()
	{
		switch (activatorType)
		{
		// This is the only case that uses the ground anchor and receiver meshes, and the only one
		// that raises the sensor and receiver by 0.5.
		case ActivatorType.GroundTower:
			TowerTransform.localPosition= new Vector3 (0, 0, 0);
			TowerTransform.localRotation = Quaternion.Euler (0, 0, 0);
			if (OnlyActivator) 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = activatorAnchorMesh;
				anchorMeshContainer.renderer.material=ActivatorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = ActivatorReceiverMesh;
				receiverMeshContainer.renderer.material=ActivatorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusActivatorMesh;
				torusMeshContainer.renderer.material=ActivatorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = activatorDoorMesh;
				doorMeshContainer.renderer.material = ActivatorOffMaterial;
			} else 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = changerAnchorMesh;
				anchorMeshContainer.renderer.material=BehaviorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = ChangerReceiverMesh;
				receiverMeshContainer.renderer.material=BehaviorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusChangerMesh;
				torusMeshContainer.renderer.material=BehaviorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = behaviorDoorMesh;
				doorMeshContainer.renderer.material = BehaviorOffMaterial;
			}
			ActivatorSensor.localPosition = new Vector3 (0, 0.5f, 0);
			ReceiverTransform.localPosition = new Vector3 (0, 0.5f, 0);
			// The root collider is on for GroundTower and Grounded and off for both wall types.
			collider.enabled=true;
			break;
		case ActivatorType.Wall:
			// The tower is turned 90 degrees about z and moved half a unit along +x and +y, so it
			// stands out from a wall.
			TowerTransform.localPosition= new Vector3 (0.5f, 0.5f, 0);
			TowerTransform.localRotation = Quaternion.Euler (0, 0, 90);
			if (OnlyActivator) 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = wallActivatorAnchorMesh;
				anchorMeshContainer.renderer.material = ActivatorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = wallActivatorReceiverMesh;
				receiverMeshContainer.renderer.material = ActivatorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusActivatorMesh;
				torusMeshContainer.renderer.material = ActivatorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = activatorDoorMesh;
				doorMeshContainer.renderer.material = ActivatorOffMaterial;
			} else 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = wallChangerAnchorMesh;
				anchorMeshContainer.renderer.material = BehaviorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = wallChangerReceiverMesh;
				receiverMeshContainer.renderer.material = BehaviorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusChangerMesh;
				torusMeshContainer.renderer.material = BehaviorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = behaviorDoorMesh;
				doorMeshContainer.renderer.material = BehaviorOffMaterial;
			}
			ActivatorSensor.localPosition = new Vector3 (0, 0, 0);
			ReceiverTransform.localPosition = new Vector3 (0, 0, 0);
			collider.enabled=false;
			break;
		case ActivatorType.ExternalWall:
			// This matches Wall except that the tower is moved along -x instead of +x, so it
			// mounts on the opposite face.
			TowerTransform.localPosition= new Vector3 (-0.5f, 0.5f, 0);
			TowerTransform.localRotation = Quaternion.Euler (0, 0, 90);
			if (OnlyActivator) 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = wallActivatorAnchorMesh;
				anchorMeshContainer.renderer.material = ActivatorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = wallActivatorReceiverMesh;
				receiverMeshContainer.renderer.material = ActivatorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusActivatorMesh;
				torusMeshContainer.renderer.material = ActivatorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = activatorDoorMesh;
				doorMeshContainer.renderer.material = ActivatorOffMaterial;
			} else 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = wallChangerAnchorMesh;
				anchorMeshContainer.renderer.material = BehaviorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = wallChangerReceiverMesh;
				receiverMeshContainer.renderer.material = BehaviorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusChangerMesh;
				torusMeshContainer.renderer.material = BehaviorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = behaviorDoorMesh;
				doorMeshContainer.renderer.material = BehaviorOffMaterial;
			}
			ActivatorSensor.localPosition = new Vector3 (0, 0, 0);
			ReceiverTransform.localPosition = new Vector3 (0, 0, 0);
			collider.enabled=false;
			break;
		// Grounded keeps the ground pose of GroundTower but uses the wall meshes, with the sensor
		// and receiver at the origin.
		case ActivatorType.Grounded:
			TowerTransform.localPosition= new Vector3 (0, 0, 0);
			TowerTransform.localRotation = Quaternion.Euler (0, 0, 0);
			if (OnlyActivator) 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = wallActivatorAnchorMesh;
				anchorMeshContainer.renderer.material = ActivatorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = wallActivatorReceiverMesh;
				receiverMeshContainer.renderer.material = ActivatorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusActivatorMesh;
				torusMeshContainer.renderer.material = ActivatorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = activatorDoorMesh;
				doorMeshContainer.renderer.material = ActivatorOffMaterial;
			} else 
			{
				anchorMeshContainer.GetComponent<MeshFilter> ().mesh = wallChangerAnchorMesh;
				anchorMeshContainer.renderer.material = BehaviorOffMaterial;
				receiverMeshContainer.GetComponent<MeshFilter> ().mesh = wallChangerReceiverMesh;
				receiverMeshContainer.renderer.material = BehaviorOffMaterial;

				torusMeshContainer.GetComponent<MeshFilter> ().mesh = torusChangerMesh;
				torusMeshContainer.renderer.material = BehaviorOffMaterial;

				doorMeshContainer.GetComponent<MeshFilter> ().mesh = behaviorDoorMesh;
				doorMeshContainer.renderer.material = BehaviorOffMaterial;
			}
			ActivatorSensor.localPosition = new Vector3 (0, 0, 0);
			ReceiverTransform.localPosition = new Vector3 (0, 0, 0);
			collider.enabled=true;
			break;
		}
	}
}
