/*
 * Sets a light barrier to one of three blocking modes or to an off look. updateBeams chooses
 * materials, a layer and a tag from type and activeOnStart. It applies them to every
 * LightBarrierLight, then puts the barrier material into slot 1 of this object's MaterialChanger
 * and of each post. updateEmitter first shows or hides the beam objects and then calls
 * updateBeams.
 */
using UnityEngine;

public class LightBarrierEmitter : MonoBehaviour {

    /// <summary>
    /// LockLasers uses the laser layer, LockPlayer the avoid-player layer, and LockAll the dynamic
    /// layer. Both player-blocking modes also tag beams as dynamic colliders.
    /// </summary>
    private const string LASER_COLLIDER_LAYER = "Laser Colliders";
    private const string DYNAMIC_COLLIDER_LAYER = "Dynamic Colliders";
    private const string AVOID_PLAYER_LAYER = "Avoid Player";

    private const string DYNAMIC_COLLIDER_TAG = "Dynamic Collider";

    public enum BeamType
    {
        LockLasers,
        LockPlayer,
        LockAll,
    }

    public Material OffBarrierMaterial;

    public Material LockLaserBarrierMaterial;
    public Material LockPlayerBarrierMaterial;
    public Material LockAllBarrierMaterial;


    public Material LockLaserLightMaterial;
    public Material LockLaserBorderMaterial;

    public Material LockPlayerLightMaterial;
    public Material LockPlayerBorderMaterial;

    public Material LockAllLightMaterial;
    public Material LockAllBorderMaterial;

    /// <summary>
    /// Hidden from the inspector and set by other code; the default is LockAll.
    /// </summary>
    [HideInInspector]
    public BeamType type = BeamType.LockAll;

    /// <summary>
    /// Read on every updateBeams call, so it works as the barrier's current on or off switch, not
    /// only its start state.
    /// </summary>
    public bool activeOnStart = false;

    public AudioSource changeSound;
	
	public LightBarrierLight[] Beams;
	public MaterialChanger[] Posts;

	public LightBarrierTower.TowerType towerType;
    private MaterialChanger matChanger;

	private int barrierMask;
	
    private PlayMakerFSM fsm;

	// Use this for initialization
	void Start () 
	{
        fsm = GetComponent<PlayMakerFSM>();
        Init();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	public void Init()
	{
        matChanger = GetComponent<MaterialChanger>();
	}
	

    public void updateEmitter()
    {

        for (int i = 0; i < Beams.Length; i++)
        {
            // Beam objects are shown or hidden recursively to match the on or off state before
            // materials are applied.
            Beams[i].gameObject.SetActiveRecursively(activeOnStart);
        }

        updateBeams();
    }

    public void RestoreAfterRestart()
    {
        if (fsm == null)
        {
            fsm = GetComponent<PlayMakerFSM>();
        }

        fsm.SendEvent("RESTARTLEVEL");
    }

    public void updateBeams()
    {
        // Fetched lazily because updateBeams can run before Start.
        if (matChanger == null)
        {
            Init();
        }

        Material insideMaterial = null;
        Material borderMaterial = null;
        Material matChangerMaterial = null;

        // An off barrier and a LockLasers barrier pass an empty tag, and an off barrier also
        // passes an empty layer name.
        string layerName = string.Empty;
        string colliderTag = string.Empty;

        if (activeOnStart)
        { 
            switch (type)
            {
                case BeamType.LockLasers:
                    insideMaterial = LockLaserLightMaterial;
                    borderMaterial = LockLaserBorderMaterial;
                    matChangerMaterial = LockLaserBarrierMaterial;
                    layerName = LASER_COLLIDER_LAYER;
                    break;
                case BeamType.LockPlayer:
                    insideMaterial = LockPlayerLightMaterial;
                    borderMaterial = LockPlayerBorderMaterial;
                    matChangerMaterial = LockPlayerBarrierMaterial;
                    layerName = AVOID_PLAYER_LAYER;
                    colliderTag = DYNAMIC_COLLIDER_TAG;
                    break;
                case BeamType.LockAll:
                    insideMaterial = LockAllLightMaterial;
                    borderMaterial = LockAllBorderMaterial;
                    matChangerMaterial = LockAllBarrierMaterial;
                    layerName = DYNAMIC_COLLIDER_LAYER;
                    colliderTag = DYNAMIC_COLLIDER_TAG;
                    break;
            }
        }
        else
        {
            // An off barrier keeps the LockAll beam materials and changes only the post and
            // emitter material.
            matChangerMaterial = OffBarrierMaterial;
            insideMaterial = LockAllLightMaterial;
            borderMaterial = LockAllBorderMaterial;
        }

		for (int i = 0; i < Beams.Length; i++)
		{

            if (Beams[i].WorldObject != null && Beams[i].WorldObject.navigationPoint != null)
            {
                // Navigation stays open when the barrier is off or blocks lasers only, so paths
                // through it stay usable.
                Beams[i].WorldObject.navigationPoint.PointEnabled = type == BeamType.LockLasers || !activeOnStart;
            }
		
			Beams[i].setMaterials(insideMaterial,borderMaterial);
            Beams[i].setLayer(layerName);
            Beams[i].setTag(colliderTag);
		}

        // Material slot 1 is the one swapped, both on the emitter and on every post.
        matChanger.setMaterial(1,matChangerMaterial);

        for (int i = 0; i < Posts.Length; i++)
        {
            Posts[i].setMaterial(1, matChangerMaterial);
        }

			   
	}
}
