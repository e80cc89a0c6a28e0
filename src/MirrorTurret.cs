/*
 * Points a turret and its mirror to target angles: the turret yaws by HAngle and the mirror
 * pitches by VAngle. InitPosition snaps both at once. SearchTarget starts a gradual turn that
 * Update advances at SearchSpeed degrees per second, and the search ends when both axes reach
 * their targets. Update also keeps a navigation point enabled only while the collider is off.
 */
using UnityEngine;

public class MirrorTurret : MonoBehaviour
{
    public enum TurretState
    {
        Active,
        Deactivated
    }

    public bool isActive = true;
    public bool dynamic;
    public float HAngle;
    public float VAngle;
    public float SearchSpeed;
    public Transform TurretObject;
    public Transform MirrorObject;
    public AudioSource changeSound;

    private Transform objTransform;
    private Transform turretTransform;
    private Transform mirrorTransform;

    private float currentHAngle;
    private float currentVAngle;

    private bool isSearchingTarget;

    private Collider objCollider;
    private WorldObject objWorldObject;

    PlayMakerFSM fsm;

	// Use this for initialization
	void Start ()
	{
        objCollider=collider;
        objWorldObject=GetComponent<WorldObject>();
        // An active turret snaps to its target angles. An inactive one starts at zero and only
        // caches its transforms, so its rotation is not applied here.
        if (isActive)
        {
            currentHAngle=HAngle;
            currentVAngle=VAngle;
            InitPosition();
        }
        
        if (!isActive)
        {
            currentHAngle=0;
            currentVAngle=0;
            CacheVariables();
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
        fsm.SendEvent("RESTARTLEVEL");
        // InitPosition snaps to HAngle and VAngle. These may have been shifted by 360 in
        // SearchTarget, which gives the same orientation.
        InitPosition();
    }

    public void SearchTargetFromActivation()
    {
        // The turn starts from zero angles, not from the turret's current angles.
        currentHAngle=0;
        currentVAngle=0;
        SearchTarget();
    }

    public void SearchTarget()
    {
        isSearchingTarget=true;
        // If the current angle is more than 180 above the target, the target is raised by 360, and
        // lowered by 360 if more than 180 below; for example current 350 and target 10 gives a
        // target of 370, current 0 and target 300 gives -60.
        if (currentHAngle-HAngle>180)
        {
            // This changes HAngle or VAngle permanently. Later searches compare against the
            // shifted value.
            HAngle+=360;
        }
        else if (HAngle-currentHAngle>180)
        {
            HAngle-=360;
        }
        if (currentVAngle-VAngle>180)
        {
            VAngle+=360;
        }
        else if (VAngle-currentVAngle>180)
        {
            VAngle-=360;
        }
        // The current angles are applied first, so a turret reached from
        // SearchTargetFromActivation shows its zero pose on the first frame.
        SetRotation(currentHAngle,currentVAngle);
    }

	// Update is called once per frame
	void Update () 
    {
        //Si tiene un punto de navegacion actualizamos el estado segun si está activado o no
        if (objWorldObject.navigationPoint!=null)
        {
            objWorldObject.navigationPoint.PointEnabled=!objCollider.enabled;
        }

        // The navigation point is updated even while inactive, but an inactive turret does not
        // turn.
        if (!isActive) 
        {
            return;
        }
        if (isSearchingTarget)
        {
            UpdateSearchTarget();
        }

    }

    private void UpdateSearchTarget()
    {
        float newHAngle=HAngle;
        float newVAngle=VAngle;
        bool finishedH=false;
        bool finishedV=false;
        if (newHAngle!=currentHAngle)
        {
            float sign=Mathf.Sign(newHAngle-currentHAngle);
            // Example: at 0 toward 10, with SearchSpeed 30 and a 0.5 second frame, the step
            // reaches 15. That overshoots, so it is clamped to 10 and the axis is finished. Abs
            // makes a negative SearchSpeed behave like a positive one.
            currentHAngle+= sign*Mathf.Abs(SearchSpeed)*Time.deltaTime;
            if ((sign<0 && currentHAngle<newHAngle) || (sign>0 && currentHAngle>newHAngle))
            {
                currentHAngle=newHAngle;
                finishedH=true;
            }
        }else
        {
            finishedH=true;
        }

        if (newVAngle!=currentVAngle)
        {
            float sign=Mathf.Sign(newVAngle-currentVAngle);
            currentVAngle+= sign*Mathf.Abs(SearchSpeed)*Time.deltaTime;
            if ((sign<0 && currentVAngle<newVAngle) || (sign>0 && currentVAngle>newVAngle))
            {
                currentVAngle=newVAngle;
                finishedV=true;
            }
        }else
        {
            finishedV=true;
        }

        SetRotation(currentHAngle,currentVAngle);

        // The search stays active until both axes have reached their targets in the same call.
        isSearchingTarget=!(finishedH && finishedV);

    }

    private void SetRotation(float hAngle, float vAngle)
    {
        Quaternion rotation = Quaternion.Euler(0,hAngle,0);
        // The checks skip axes whose transforms have not been cached yet by CacheVariables.
        if (turretTransform!=null)
        {
            turretTransform.localRotation=rotation;
        }
        rotation=Quaternion.Euler(vAngle,0,0);
        if (mirrorTransform!=null)
        {
            mirrorTransform.localRotation=rotation;
        }
    }

    public bool IsSearchingTarget
    {
        get
        {
            return isSearchingTarget;
        }
    }
    /// <summary>
    /// Cachea las variables usadas
    /// </summary>
    private void CacheVariables()
    {
        objTransform=transform;
        turretTransform=TurretObject.transform;
        mirrorTransform=MirrorObject.transform;
    }

    /// <summary>
    /// Inicializa la posición de la torreta
    /// </summary>
    public void InitPosition()
    {
        CacheVariables();
        currentHAngle=HAngle;
        currentVAngle=VAngle;
        SetRotation(currentHAngle,currentVAngle);
    }
}
