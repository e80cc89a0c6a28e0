/*
 * Turns laser hits into activation events for an AbstractActivatorElement. LaserHit raises a flag,
 * and Update compares that flag with the stored state: a change plays a sound, calls Activate or
 * Deactivate and swaps the three renderers' materials. The flag is then cleared, so a beam must
 * report a hit every frame to keep the element on. StartOn and StartOff set the initial state
 * directly.
 */
using UnityEngine;

public class LaserActivator : MonoBehaviour 
{
    public AbstractActivatorElement activator;
	private bool hitted;
	private bool activated;
	public Renderer receiverRenderer;
	public Renderer torusRenderer;
	public Renderer anchorRenderer;
	public Material offMaterial;
	public Material onMaterial;
	public AudioSource rayHitSound;
	public AudioSource rayExitsound;
	
	private Collider col;
	private bool receptionEnabled;
    /// <summary>
    /// While true, Update does not clear hitted. After StartOn the element stays on without a beam
    /// until the first real LaserHit.
    /// </summary>
    private bool startedOn;
    private Level level;
    
    public bool isActivated
    {
        get {
            return activated;
        }
    }

	// Use this for initialization
	void Start () 
    {
	  col = collider;
      // Level is found at Start, so Update and LaserHit assume a Level exists in the scene.
      level = (Level)FindObjectOfType(typeof(Level));
	}
	
	public void SetMaterials()
	{
		receiverRenderer.material = offMaterial;
		torusRenderer.material = offMaterial;
		anchorRenderer.material = offMaterial;
	}
	
	public void enableReception(bool enable)
	{
		col.enabled=enable;
		receptionEnabled=enable;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Nothing changes before the level is set up or while it is paused. hitted is not cleared
        // either, so the state is frozen until play resumes.
        if (!level.isInit)
        {
            return;
        }
        if (level.IsPaused) 
        {
            return;
        }
        if (hitted&&!activated)
        {
            rayHitSound.Play();
            activator.Activate();
			activated=true;
            setOn();
        }else if (!hitted&&activated)
        {
            rayExitsound.Play();
            activator.Deactivate();
			activated=false;
            setOff();
        }

        // A hit reported after this component's Update in a frame is handled on the following
        // frame.
        if (!startedOn)
        {
            hitted = false;
        }

	}

    public void StartOn()
    {
        // This sets the on state without playing a sound or calling activator.Activate.
        hitted = true;
        startedOn = true;
        activated = true;
        setOn();
    }

    public void StartOff()
    {
        hitted = false;
        startedOn = false;
        activated = false;
        setOff();
    }

    void setOn()
	{
		receiverRenderer.material = onMaterial;
		torusRenderer.material = onMaterial;
		anchorRenderer.material = onMaterial;
	}
	void setOff()
    {
		receiverRenderer.material = offMaterial;
		torusRenderer.material = offMaterial;
		anchorRenderer.material = offMaterial;
	}
	
    /// <summary>
    /// Hits that arrive before the level is set up are ignored.
    /// </summary>
    public void LaserHit(LaserHitInfo info) 
    {
        if (!level.isInit) 
        {
            return;
        }
        hitted = true;
        startedOn = false;
	}
}
