/*
 * Drives a turret's yaw and pitch and writes them to the base, shooter and beam transforms. Start,
 * and RestoreAfterRestart after a restart, set the starting pose through SetInitialPosition. Each
 * frame Update handles one of three modes, in this order of priority: a search easing toward a
 * goal pose, a timed pause between steps, or continuous Rotating or PingPong yaw. SearchTarget and
 * its activation and deactivation wrappers set that goal and unwrap it so the turn goes the short
 * way round. Every pose change goes through SetRotation, which changes nothing until
 * CacheVariables has filled the transform fields. Nothing moves while the scene's Level is
 * uninitialised or paused.
 */
using UnityEngine;

public class LaserTurret : MonoBehaviour
{
	/// <summary>
	/// Update moves only Rotating and PingPong turrets on its own. Fixed and Targeted turrets move
	/// only during a search, and Targeted takes its goal from ControlTarget instead of HAngle and
	/// VAngle.
	/// </summary>
	public enum TurretBehaviors {
		Fixed,
		Rotating,
		PingPong,
		Targeted,
	}
	
	public enum TurretState{
		Active,
		Deactivated,
	}
	
	public bool dynamic = false;
	public TurretBehaviors Behavior = TurretBehaviors.Fixed;
	
	/// <summary>
	/// Configured yaw and pitch in degrees. SearchTarget may add or subtract 360 from them, so they
	/// are not kept within 0 to 360.
	/// </summary>
	public float HAngle;
	public float VAngle;
    public float rotationSpeed;
	
	/// <summary>
	/// Yaw bounds for PingPong. InitPosition clamps the starting yaw into them, and the movement
	/// reverses at each bound.
	/// </summary>
	public float PingPongMinHAngle;
	public float PingPongMaxHAngle;
	
	/// <summary>
	/// When AngleStep is nonzero, yaw pauses after every AngleStep degrees for StepTime seconds of
	/// game-speed time. Zero turns stepping off.
	/// </summary>
	public float AngleStep;
	public float StepTime;

	public float SearchSpeed;
	public Transform ControlTarget;
	
	public Transform TurretObject;
	public Transform TurretShooter;
	public LaserBeam Beam;
	
    public AudioSource changeStateSound;
    public GameObject angleStartIndicator;
    public GameObject angleEndIndicator;
	
	private Transform objTransform;
	private Transform turretTransform;
	private Transform shooterTransform;
	private Transform beamTransform;
    private float currentHAngle;
    private float currentVAngle;
	/// <summary>
	/// Yaw at the last pause; CheckStopMovement measures the next step from here.
	/// </summary>
	private float lastAngleStopped;
	
	private float currentTimeStopped;
	
	private bool isRotationStopped;
	private bool isSearchingTarget;
	
	private Collider objCollider;
	
	private WorldObject objWorldObject;

    private PlayMakerFSM fsm;

    public bool isActive = true;
    private Level level = null;

    /// <summary>
    /// Set by every search and cleared after its first frame, so a search that ends in that frame
    /// (the turret already at its goal) skips the ping-pong stop pause that a longer search
    /// triggers when it finishes.
    /// </summary>
    private bool justStartedSearch = true;

	// Use this for initialization
	void Start () {
		objCollider = this.collider;
		objWorldObject = GetComponent<WorldObject>();
        fsm = GetComponent<PlayMakerFSM>();
        // Level can be absent, and Update then skips its pause checks.
        level = (Level)FindObjectOfType(typeof(Level));
        
        SetInitialPosition();
        
	}

    public void UpdateAngleIndicators()
    {
        // Indicators show only on an active ping-pong turret, turned to the two range bounds in
        // local yaw.
        if (Behavior == TurretBehaviors.PingPong && isActive)
        {            
            angleStartIndicator.SetActive(true);
            angleEndIndicator.SetActive(true);

            angleStartIndicator.transform.localRotation = Quaternion.Euler(0, PingPongMinHAngle, 0);
            angleEndIndicator.transform.localRotation = Quaternion.Euler(0, PingPongMaxHAngle, 0);
        }
        else
        {
            angleStartIndicator.SetActive(false);
            angleEndIndicator.SetActive(false);
        }
    }

    public void RestoreAfterRestart()
    {
        // Fetched here as well because a restart can reach this before Start has run.
        if (fsm == null)
        {
            fsm = GetComponent<PlayMakerFSM>();
        }

        fsm.SendEvent("RESTARTLEVEL");

        SetInitialPosition();
        UpdateAngleIndicators();
    }

    public void SetInitialPosition()
    {        
        // An active turret takes its configured pose. An inactive one records the resting pose of
        // yaw 0 and pitch 270 but only caches transforms, so its transforms keep their current
        // rotation until the next SetRotation.
        if (isActive)
        {
            currentHAngle = HAngle;
            currentVAngle = VAngle;
            InitPosition(); 
        }
        if (!isActive)
        {
            currentHAngle = 0;
            currentVAngle = 270;
            CacheVariables();
            
        }

        // The first AngleStep is measured from the starting yaw.
        lastAngleStopped = currentHAngle;
        isRotationStopped = false;
    }

    public void ResetStateVariables()
    {      
        lastAngleStopped = currentHAngle;
        isRotationStopped = false;
        currentTimeStopped = 0;

        UpdateAngleIndicators();
    }

    public void SearchTargetFromActivation()
    {
        // Activation always searches from the resting pose toward the configured pose.
        currentHAngle = 0;
        currentVAngle = 270;
        SearchTarget();
    }

    public void SearchTargetFromDeactivation()
    {
        // Deactivation aims at yaw 0 and pitch -90 and forces Fixed, so nothing moves once the
        // goal is reached. From a pitch of 0 the unwrap keeps -90, a 90 degree turn; from 200 it
        // becomes 270.
        HAngle = 0;
        VAngle = -90;
        Behavior = TurretBehaviors.Fixed;

        SearchTarget();
    }

	public void SearchTarget()
	{
        if (isActive)
        {
            changeStateSound.Play();
        }

		// Both flags are set together. UpdateSearchTarget clears justStartedSearch after the first
		// frame.
		isSearchingTarget = true;
        justStartedSearch = true;

		if(Behavior != TurretBehaviors.Targeted)
		{
			// Unwraps the goal so the turn goes the shorter way: current 300 and goal 10 differ by
			// 290, so the goal becomes 370 and the turret turns 70 degrees forward instead of 290
			// back; current 0 and goal 300 make the goal -60, except on a ping-pong turret, whose
			// search must end inside its ping-pong range as set.
			if(currentHAngle - HAngle > 180f) //Search clock wise
				 HAngle += 360;
			else if(HAngle - currentHAngle > 180f && Behavior != TurretBehaviors.PingPong)
				 HAngle -= 360;
			
			// Pitch is unwrapped the same way with no ping-pong exception: current 270 and goal 0
			// make the goal 360, a 90 degree turn.
			if(currentVAngle - VAngle > 180f) //Search clock wise
				 VAngle += 360;
			else if(VAngle - currentVAngle > 180f)
				 VAngle -= 360;
		}
		
		// Writes the current pose straight away, so the transforms match state before the first
		// search frame.
		SetRotation(currentHAngle,currentVAngle);
	}

	// Update is called once per frame
	void Update () 
	{
        if (level != null) //This check avoids using this script in the level editor.
        {
            // Freezes the turret until the level is initialised and whenever it is paused.
            if (!level.isInit || level.IsPaused)
            {
                return;
            }
        }

		// The navigation point is open exactly when the collider is off. This runs before the
		// isActive return, so inactive turrets keep it in sync too.
		if(objWorldObject.navigationPoint != null)
            objWorldObject.navigationPoint.PointEnabled = !objCollider.enabled;
	
		if(!isActive)
			return;
				
		// A search blocks pauses and movement, and a pause blocks movement.
		if(isSearchingTarget)
		{
			UpdateSearchTarget();
			return;
		}
		
		if(isRotationStopped)
		{
			WaitToMoveAgain();
			return;
		}
			
		switch(Behavior)
		{
			case TurretBehaviors.Rotating:
				UpdateRotationBehavior();
				break;
			case TurretBehaviors.PingPong:
				UpdatePingPongMovement();
				break;
		}
	}
	
	private void StopMovement()
	{
		lastAngleStopped = currentHAngle;
		isRotationStopped = true;
		currentTimeStopped = 0;
	}
	
	private void WaitToMoveAgain()
	{
		// Scaled by PuzzleConfig.GameSpeed: with StepTime 1 and GameSpeed 2 the pause lasts about
		// half a real second.
		currentTimeStopped += Time.deltaTime * PuzzleConfig.GameSpeed;
		
		if(currentTimeStopped > StepTime)
		{
			isRotationStopped = false;
			currentTimeStopped = 0;
		}
	}
	
	private void UpdateRotationBehavior()
	{
        // Yaw grows without wrapping; Quaternion.Euler accepts any angle.
        currentHAngle += rotationSpeed * Time.deltaTime * PuzzleConfig.GameSpeed;
		
		CheckStopMovement();
		
		SetRotation(currentHAngle,currentVAngle);
	}
	
	private void UpdatePingPongMovement()
	{
		currentHAngle += rotationSpeed * Time.deltaTime * PuzzleConfig.GameSpeed;
		
		// The step check runs first; the bound check below can still clamp and flip afterward.
		CheckStopMovement();
		
		// At a bound, yaw snaps to it and the direction flips. It pauses only when stepping is on
		// and it did not just pause at that same angle, so a step that ends exactly on a bound
		// does not pause twice.
		if(rotationSpeed > 0 && currentHAngle >= PingPongMaxHAngle)
		{
			currentHAngle = PingPongMaxHAngle;
			rotationSpeed *= -1;
			
			if(AngleStep != 0f && currentHAngle != lastAngleStopped)
				StopMovement();		
		}
		else if (rotationSpeed < 0 && currentHAngle <= PingPongMinHAngle)
		{
			currentHAngle = PingPongMinHAngle;
			rotationSpeed *= -1;
			
			if(AngleStep != 0f && currentHAngle != lastAngleStopped)
				StopMovement();		
		}
		
		SetRotation(currentHAngle,currentVAngle);
	}
	
	private void UpdateSearchTarget()
	{
		float targetHAngle,targetVAngle;
		targetHAngle = targetVAngle = 0;
		
		bool hReached,vReached;
		hReached = vReached = false;
		
		// Non-targeted goals are fixed. A Targeted goal is recomputed each frame from the target
		// direction expressed in the turret's local frame.
		if(Behavior != TurretBehaviors.Targeted)
		{
			targetHAngle = HAngle;
			targetVAngle = VAngle;
		}
		else
		{
			Quaternion localInv = Quaternion.Inverse(objTransform.rotation);
			Quaternion rotationToTarget = Quaternion.LookRotation(localInv * (ControlTarget.position - beamTransform.position));
			
			// DeltaAngle gives the signed shortest difference, from -180 to 180. With current 350
			// and target yaw 10 the delta is 20, so the goal is 370.
			targetHAngle = currentHAngle + Mathf.DeltaAngle(currentHAngle,rotationToTarget.eulerAngles.y);
			targetVAngle = currentVAngle + Mathf.DeltaAngle(currentVAngle,rotationToTarget.eulerAngles.x);
		}
		
		if(targetHAngle != currentHAngle)
		{
			// Each axis moves at the absolute SearchSpeed in degrees per second, unscaled by
			// GameSpeed, and snaps to the goal once it passes it.
			float dir = Mathf.Sign(targetHAngle - currentHAngle);
            currentHAngle += dir * Mathf.Abs(SearchSpeed) * Time.deltaTime;
			if((dir < 0 && currentHAngle < targetHAngle) || (dir > 0 && currentHAngle > targetHAngle))
			{
				currentHAngle = targetHAngle;
				hReached = true;
			} 
			
		}
		else hReached = true;
		
		if(targetVAngle != currentVAngle)
		{
			float dir = Mathf.Sign(targetVAngle - currentVAngle);
            currentVAngle += dir * Mathf.Abs(SearchSpeed) * Time.deltaTime;
			if((dir < 0 && currentVAngle < targetVAngle) || (dir > 0 && currentVAngle > targetVAngle))
			{
				currentVAngle = targetVAngle;
				vReached = true;
			} 
		}
		else vReached = true;
		
		SetRotation(currentHAngle,currentVAngle);
		// The search ends only when both axes have arrived.
		isSearchingTarget = !(hReached && vReached);
		
		if(!isSearchingTarget && Behavior == TurretBehaviors.PingPong && !justStartedSearch)
		{
			StopMovement();
		}

        justStartedSearch = false;
	}
	
	private void CheckStopMovement()
	{
		// Once yaw has passed lastAngleStopped by more than AngleStep, it is pulled back to
		// exactly one step away and paused. With last 0, step 45 and yaw reaching 46, it is set to
		// 45.
		if(AngleStep != 0f && Mathf.Abs(currentHAngle - lastAngleStopped) > AngleStep)
		{
			if(rotationSpeed > 0)
				currentHAngle = lastAngleStopped + AngleStep;
			else currentHAngle = lastAngleStopped - AngleStep;
			
			StopMovement();
		} 
	}
	
    private void SetRotation(float hAngle, float vAngle)
    {
		// The base gets yaw only, the shooter gets pitch only, and the beam gets both.
		Quaternion rotation = Quaternion.Euler(0,hAngle,0);
		if(turretTransform != null) turretTransform.localRotation = rotation;
		
		rotation = Quaternion.Euler(vAngle, hAngle,0);
		if(beamTransform != null) beamTransform.localRotation = rotation;
		
		rotation = Quaternion.Euler(vAngle,0,0);		
		if(shooterTransform != null) shooterTransform.localRotation = rotation;
    }
	
	private void CacheVariables()
	{
		objTransform = this.transform;
		turretTransform = TurretObject.transform;
		beamTransform = Beam.transform;
		shooterTransform = TurretShooter.transform; 
	}
	
	public void InitPosition()
	{		
		CacheVariables();
		
		currentHAngle = HAngle;
		currentVAngle = VAngle;
		
		if(Behavior == TurretBehaviors.PingPong)
		{
			// Make sure we start in a valid ping pong angle
			currentHAngle = Mathf.Clamp(currentHAngle,PingPongMinHAngle,PingPongMaxHAngle);
		}
		
		if(Behavior != TurretBehaviors.Targeted)
		{		
			SetRotation(currentHAngle,currentVAngle);
		}
		else
		{	
			// A Targeted turret aims the beam at the target in world space. Its local Euler
			// angles, from 0 to 360, are then split into base yaw and shooter pitch and kept as
			// the current angles.
			Quaternion rotation = Quaternion.LookRotation(ControlTarget.position - beamTransform.position);
			
			beamTransform.rotation = rotation;
			rotation = Quaternion.Euler(0,beamTransform.localRotation.eulerAngles.y,0);
			turretTransform.localRotation = rotation;
			
			currentHAngle = beamTransform.localRotation.eulerAngles.y;
			
			rotation = Quaternion.Euler(beamTransform.localRotation.eulerAngles.x,0,0);	
			shooterTransform.localRotation = rotation;
			
			currentVAngle = beamTransform.localRotation.eulerAngles.x;
		}
	}
	
	public bool IsSearchingTarget
	{
		get{return isSearchingTarget;}
	}
	
	/// <summary>
	/// The integer follows declaration order: 0 Fixed, 1 Rotating, 2 PingPong, 3 Targeted.
	/// </summary>
	public int IntBehavior
	{
		get{return (int)Behavior;}
		set{ Behavior = (TurretBehaviors)value;}
	}
}
