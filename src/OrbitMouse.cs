/*
 * Orbits a camera around a look-at point at a radius of `distance`. Each unpaused LateUpdate does
 * one of two things. It may run a "finding" transition, which turns the rotation, moves the
 * look-at point and zooms toward goals set by GotoFace, GotoPlanet or PerformInitialMovement, with
 * per-part speed factors so that all three finish together. Otherwise it turns held mouse or
 * right-stick input into yaw and pitch. Either way UpdatePosition then places the camera and adds
 * any shake offset. FindPlayer asks the player's PlayerControl for its current planet face and
 * starts a transition there. Pause and UnPause swap two sets of effect components and forward the
 * call to the subcameras.
 */
using System;
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Camera/Orbit Mouse")]
public class OrbitMouse : MonoBehaviour
{

    #region public values (general)
    public float zoomSpeed = 8.0f;
    public float zoomAdaptationSpeed = 3.0f;
    /// <summary>
    /// Seconds that a rotate button or the right stick must be held before any rotation is applied;
    /// isRotating compares against the same value.
    /// </summary>
    public float holdMouseTime;
    public bool canZoom;
    public GameObject MousePointerCursor;
    public GameObject MouseRotationCursor;
    /// <summary>
    /// Seconds over which mouse-drag intensity eases from 0 to 1 once holdMouseTime has passed.
    /// </summary>
    public float holdAccelerationTime = 0.2f;
    public float stickRotationSpeed = 2.0f;
    /// <summary>
    /// Stick intensity uses (clickTime - this) / this, so it is zero until clickTime reaches this
    /// value and full at twice it: with 0.05 the stick reaches full strength after 0.1 s of
    /// holding.
    /// </summary>
    public float stickAccelerationTime = 0.05f;
    #endregion

    #region public values (synchronize)
    /// <summary>
    /// Base transition speeds before sync scaling: degrees per second for rotation and units per
    /// second for look-at movement and zoom. findAccelerationTime is the seconds each transition
    /// takes to ease up to these speeds.
    /// </summary>
    public float findPlayerSpeedRotation = 150.0f;
    public float findPlayerSpeedMovement = 40.0f;
    public float findZoomSpeed = 8.0f;
    public float findAccelerationTime = 0.2f;
    public float findDecelaration = 0.10f;
    #endregion

    #region public values (intro movement)
    /// <summary>
    /// When enabled, Start puts the camera at these Euler angles and at CameraDistance plus the
    /// extra distance. PerformInitialMovement then animates it to the initial angles at the intro
    /// speeds.
    /// </summary>
    public bool enableIntroMovement;
    public float introMoveHorizontalRotation;
    public float introMoveVerticalRotation;
    public float introMoveExtraDistance;
    public float introRotationSpeed = 150.0f;
    public float introZoomSpeed = 25.0f;
    public GameObject exitLookPoint;
    #endregion

    #region public values (position shaking)
    /// <summary>
    /// Shake length in seconds and largest random offset per axis; the offset fades linearly to
    /// zero over the shake.
    /// </summary>
    public float shakeTime;
    public Vector3 shakeMax;
    #endregion

    /// <summary>
    /// Found once in SetStartPosition; while its IsPaused is true, LateUpdate does nothing.
    /// </summary>
    private Level level;
    /// <summary>
    /// Transform of the planet being orbited. A finding transition only completes once targetLookAt
    /// equals this transform's position.
    /// </summary>
    public Transform target;
    public float InitialHorizontalRotation;
    public float InitialVerticalRotation;
    public Subcamera[] SubCameras;
    public MonoBehaviour[] InGameActiveEffects;
    public MonoBehaviour[] PauseActiveEffects;

    /// <summary>
    /// Current orbit radius. desiredDistance is the radius FindPlayer keeps when the player stays
    /// on the same planet.
    /// </summary>
    private float distance = 13.0f;
    /// <summary>
    /// Yaw and pitch from getDesitinyAngles, plus any corrections, used as Euler(vertical,
    /// horizontal, 0).
    /// </summary>
    private float horizontalDestiny;
    private float verticalDestiny;
    /// <summary>
    /// Rotation that the finding transition turns toward.
    /// </summary>
    private Quaternion targetRotation;
    private float targetDistance;
    private float desiredDistance;
    /// <summary>
    /// Look-at point and radius that the finding transition moves toward.
    /// </summary>
    private Vector3 destinyPlanetPosition;
    private float destinyPlanetDistance;
    /// <summary>
    /// Seconds that rotate input has been held. It resets when the input is released, while paused,
    /// and on every frame of a transition.
    /// </summary>
    private float clickTime;
    private bool isFindingFace = false;
    private bool isPlayingIntroMovement = false;
    private Vector3 targetLookAt;
    private Transform player;
    PlayerControl playControl;
    private Transform camTransform;
    /// <summary>
    /// Speed multipliers for rotation, movement and zoom. The part predicted to take longest gets 1
    /// and the others get their own time divided by that time, so all three arrive together.
    /// </summary>
    private float findRotationSinc;
    private float findMovementSinc;
    private float findZoomSinc;
    /// <summary>
    /// Seconds since the current transition began; drives the ease-in ramp and resets when the
    /// transition completes.
    /// </summary>
    private float findingTime;
    private CubeWorld planet;
    /// <summary>
    /// Planet the camera started on, restored by RestartLevel.
    /// </summary>
    private CubeWorld initialPlanet;
    private bool shaking;
    private float shakingTime;
    /// <summary>
    /// Part that sets the transition's pace. In LateUpdate only this part's remaining gap slows all
    /// three speeds near the end.
    /// </summary>
    private SyncMode syncMode;

    private enum SyncMode
    {
        SyncRotation,
        SyncMovement,
        SyncZoom
    }

    private void Start()
    {
        SetStartPosition();
    }

    /// <summary>
    /// Requires target to carry a CubeWorld, whose CameraDistance gives the starting radius. Places
    /// the camera at once, with no transition, and ends with UnPause so the in-game effects are
    /// active.
    /// </summary>
    public void SetStartPosition()
    {
        camTransform = transform;
        level = (Level)FindObjectOfType(typeof(Level));
        isFindingFace = false;
        findingTime = 0;
        // The orbit centre starts at the planet's position.
        targetLookAt = target.position;
        planet = target.GetComponent<CubeWorld>();
        initialPlanet = planet;
        if (enableIntroMovement)
        {
            distance = planet.CameraDistance + introMoveExtraDistance;
            desiredDistance = distance;
            Quaternion newRotation = Quaternion.Euler(introMoveVerticalRotation, introMoveHorizontalRotation, 0.0f);
            UpdatePosition(newRotation, distance);
        }
        else
        {
            distance = planet.CameraDistance;
            desiredDistance = distance;
            Quaternion newRotation = Quaternion.Euler(InitialVerticalRotation, InitialHorizontalRotation, 0.0f);
            UpdatePosition(newRotation, distance);
        }

        // Freezing rotation keeps physics from turning a camera whose rotation this script sets
        // directly.
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
        UnPause();
    }

    /// <summary>
    /// Snaps back to the initial planet and starting angles and cancels any transition and shake.
    /// It then disables the component, so LateUpdate stops until something enables it again.
    /// targetLookAt is set before UpdatePosition because UpdatePosition orbits around it.
    /// </summary>
    public void RestartLevel()
    {
        isFindingFace = false;
        shaking = false;
        targetLookAt = initialPlanet.transform.position;
        distance = initialPlanet.CameraDistance;
        desiredDistance = distance;
        Quaternion newRotation = Quaternion.Euler(InitialVerticalRotation, InitialHorizontalRotation, 0.0f);
        UpdatePosition(newRotation, distance);
        planet = initialPlanet;
        UnPause();
        enabled = false;
    }

    //Search new player
    void cachePlayer()
    {
        if (player == null)
        {			
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        if (playControl == null)
        {
            playControl = player.GetComponent<PlayerControl>();
        }
    }

    /// <summary>
    /// Runs after every Update, so the camera follows positions moved earlier in the same frame.
    /// </summary>
    void LateUpdate()
    {
        if (level != null && level.IsPaused)
        {
            // Clearing clickTime means a button held through a pause has to pass holdMouseTime
            // again before it rotates.
            clickTime = 0;
            return;
        }
        // Both branches start from the current rotation, so free rotation and transitions continue
        // from where the camera is.
        Quaternion newRotation = camTransform.rotation;
		
        //Sync camera to player facing
        if (isFindingFace)
        {
            clickTime = 0;
            findingTime += Time.deltaTime;
            float rSpeed,mSpeed,zSpeed;
            // An intro movement has zero movement speed, so only rotation and zoom change.
            if (isPlayingIntroMovement)
            { 
                rSpeed = introRotationSpeed;
                mSpeed = 0;
                zSpeed = introZoomSpeed;
            } else
            {	
                rSpeed = findPlayerSpeedRotation;
                mSpeed = findPlayerSpeedMovement;
                zSpeed = findZoomSpeed;
            }
			
            // Ease-in: findingTime / findAccelerationTime is clamped to [0,1], then SmoothStep
            // maps it to speed. With 0.2 s and 0.1 s elapsed, t = 0.5 and rotation runs at 75 of
            // 150 degrees per second.
            float findingTimeClamped = Mathf.Clamp(findingTime,0,findAccelerationTime)/findAccelerationTime;
            float findingRotationSpeedSmooth = Mathf.SmoothStep(0,rSpeed,findingTimeClamped);
            float findingMovementSpeedSmooth = Mathf.SmoothStep(0,mSpeed,findingTimeClamped);
            float findingZoomSpeedSmooth = Mathf.SmoothStep(0,zSpeed,findingTimeClamped);
			
            // The variable is reused as an end-of-transition slowdown factor. It stays 1 unless
            // the pacing part is near its goal.
            findingTimeClamped = 1.0f;
            switch (syncMode)
            {
            case SyncMode.SyncRotation:			
                // Within 2 degrees the factor is angle / 2, so 1 degree left gives half speed.
                float findAngle = Quaternion.Angle(newRotation,targetRotation);
                if (findAngle < 2.0f)
                {
                    findingTimeClamped = Mathf.Clamp01(findAngle/2);
                }
                break;
            case SyncMode.SyncMovement:
                // Measures against target.position rather than destinyPlanetPosition. Within 1
                // unit the factor equals the remaining distance.
                float findDistance = Vector3.Distance(targetLookAt,target.position);
                if (findDistance < 1.0f)
                {
                    findingTimeClamped = findDistance;
                }
                break;
            case SyncMode.SyncZoom:
                float distanceDiff = Mathf.Abs(distance-destinyPlanetDistance);
                if (distanceDiff < 1.0f)
                {
                    findingTimeClamped = distanceDiff;
                }
                break;
            }
			
            // The 0.1 floor keeps a transition from stalling just short of its goal.
            if (findingTimeClamped < 0.1f)
            {
                findingTimeClamped = 0.1f;
            }
			
            findingRotationSpeedSmooth *= findingTimeClamped;
            findingMovementSpeedSmooth *= findingTimeClamped;
            findingZoomSpeedSmooth *= findingTimeClamped;
			
            // Each Towards call stops exactly at its goal rather than overshooting, which lets the
            // exact equality tests below succeed.
            newRotation =  Quaternion.RotateTowards(newRotation, targetRotation, findingRotationSpeedSmooth * Time.deltaTime * findRotationSinc);
            targetLookAt = Vector3.MoveTowards(targetLookAt, destinyPlanetPosition, findingMovementSpeedSmooth * Time.deltaTime * findMovementSinc);
            distance = Mathf.MoveTowards(distance,destinyPlanetDistance,findingZoomSpeedSmooth * Time.deltaTime * findZoomSinc);
			
            // Completion needs the angle under 0.075 degrees, the look-at point exactly on
            // target.position and the radius exactly at its goal. The rotation then snaps to the
            // goal and the reached radius becomes desiredDistance.
            if ((Quaternion.Angle(newRotation,targetRotation) < 0.075f) && (Vector3.Distance(targetLookAt,target.position) == 0) && (distance == destinyPlanetDistance))
            {
                newRotation = targetRotation;
                isFindingFace = false;
                isPlayingIntroMovement = false;				
                findingTime = 0;
                desiredDistance = distance;
            }
        }
        //Search if pressed keys
        if (!isFindingFace)
        {
            //rotate cam with keys
            float rotationX = 0;
            float rotationY = 0;
            float mouseIntensity = 0;
						
            // The right stick shares clickTime with the mouse buttons, so holding both adds to it
            // twice per frame.
            float rHorizontal = GameInput.GetAxis("Right Stick Horizontal");
            float rVertical = GameInput.GetAxis("Right Stick Vertical");
            if (rHorizontal != 0 || rVertical != 0)
            {
                clickTime +=Time.deltaTime;
                if (target && clickTime > holdMouseTime)
                {
                    // Example with holdMouseTime 0 and stickAccelerationTime 0.05: at clickTime
                    // 0.075 the ramp input is 0.5, and SmoothStep gives intensity 0.5.
                    mouseIntensity =  Mathf.SmoothStep(0,1,Mathf.Clamp((clickTime-stickAccelerationTime)/stickAccelerationTime,0,1));
                }
            }
																							
            if(target && clickTime > holdMouseTime)
            {
                // Degrees per frame: axis × mouseSensitivity × stickRotationSpeed × intensity.
                rotationX = rHorizontal*SELSAVIAGameProperties.Instance.mouseSensitivity*stickRotationSpeed*mouseIntensity;
                rotationY = rVertical*SELSAVIAGameProperties.Instance.mouseSensitivity*stickRotationSpeed*mouseIntensity;
            }
			
            // gamepadInvertY flips the stick pitch only; invertCameraY below flips the pitch from
            // both stick and mouse.
            if (SELSAVIAGameProperties.Instance.gamepadInvertY)
            {
                rotationY *= -1;
            }
			
            bool useAlternateKey = Input.GetButton("Rotate Camera Alt");
            if (Input.GetButton("Select Destination / Rotate Camera") || useAlternateKey)
            {
                clickTime +=Time.deltaTime;
                if (target && clickTime> holdMouseTime)
                {
                    // When the camera is upside down (up.y negative), horizontal mouse motion is
                    // reversed.
                    float dir = Mathf.Sign(camTransform.up.y);
                    float resolutionFactor = 1;
                    // Scales mouse deltas by 720 over a window dimension. If the monitor
                    // resolution is landscape it uses the window height, otherwise the width. A
                    // 1080-pixel-tall window gives 0.667.
                    if (Screen.currentResolution.width > Screen.currentResolution.height)
                    {
                        resolutionFactor = 720.0f/Screen.height;
                    } else
                    {
                        resolutionFactor = 720.0f/Screen.width;
                    }
					
                    // Zero at holdMouseTime and full after a further holdAccelerationTime. With
                    // 0.2 and 0.2, a clickTime of 0.3 gives ramp 0.5 and intensity 0.5.
                    mouseIntensity =  Mathf.SmoothStep(0,1,Mathf.Clamp((clickTime-holdMouseTime)/holdAccelerationTime,0,1));					
                    // Mouse input replaces the stick values whenever either stick axis produced
                    // zero rotation.
                    if (rotationX == 0 || rotationY == 0)
                    {
                        rotationX = dir*Input.GetAxis("Mouse X") * resolutionFactor * SELSAVIAGameProperties.Instance.mouseSensitivity * mouseIntensity;
                        rotationY = -Input.GetAxis("Mouse Y") * resolutionFactor * SELSAVIAGameProperties.Instance.mouseSensitivity * mouseIntensity;
                    }
                }
            } else if (rHorizontal == 0 && rVertical == 0)
            {
                // Reached only when no rotate button is held and the stick is centred.
                clickTime = 0;
            }
					
            if (rotationX != 0 || rotationY != 0)
            {
                if (SELSAVIAGameProperties.Instance.invertCameraY)
                { 
                    rotationY *= -1; 
                }
                // Yaw turns around world up and pitch around the camera's own right axis.
                // Deg2Rad converts degrees to radians for RotateAround.
                camTransform.RotateAround(Vector3.up, (Mathf.Deg2Rad * rotationX));
                camTransform.RotateAround(camTransform.right, (Mathf.Deg2Rad * rotationY));
                newRotation = camTransform.rotation;
            }
        }
        // Runs on every unpaused frame, which also advances any shake.
        UpdatePosition(newRotation, distance );
    }

    /// <summary>
    /// Puts the camera `distance` units behind the look-at point along the rotation's back
    /// direction, facing the same way as the rotation. For example, identity rotation, distance 13
    /// and look-at at the origin give position (0,0,-13). The parameter hides the field of the same
    /// name.
    /// </summary>
    public void UpdatePosition(Quaternion rotation, float distance)
    {
        Vector3 newPosition = (rotation * new Vector3(0, 0, -distance)) + targetLookAt;
        if (shaking)
        {	
            //Apply shaking if option is enabled
            float shakePower = (shakeTime-shakingTime)/shakeTime;
            Vector3 shakeVector = new Vector3(
                UnityEngine.Random.Range(-shakeMax.x,shakeMax.x),
                UnityEngine.Random.Range(-shakeMax.y,shakeMax.y),
                UnityEngine.Random.Range(-shakeMax.z,shakeMax.z)
                ) * shakePower;
            newPosition += shakeVector;
            shakingTime += Time.deltaTime;
            if (shakingTime > shakeTime)
            {
                StopShaking();
            } 
        }
        // Covers calls that arrive before SetStartPosition has cached the transform.
        if (camTransform == null)
        {
            camTransform = transform;
        }
        camTransform.rotation = rotation;
        camTransform.position = newPosition;
    }

    public void FindPlayer()
    {
        FindPlayer(0, 0);
    }

    /// <summary>
    /// Uses the same face lookup as FindPlayer but snaps there at once, at the planet's
    /// CameraDistance. Nothing changes if the player is not over a block.
    /// </summary>
    public void FindPlayerFast()
    {
        cachePlayer();
        CubeWorld playerPlanet;
        Transform side = playControl.GetWorldFace(out playerPlanet);
        if (side == null)
            return;
        planet = playerPlanet;
        target = planet.transform;
        targetLookAt = planet.transform.position;
        getDesitinyAngles(planet, side.name);
        Quaternion dir = Quaternion.Euler(verticalDestiny, horizontalDestiny, 0);
        // target.rotation × inverse(initialQuaternion) is how far the planet has turned since its
        // initial pose. Applying it first makes the face angles follow the planet; an unturned
        // planet leaves dir as is.
        Quaternion newRotation = (target.rotation * Quaternion.Inverse(planet.initialQuaternion)) * dir; 										
        destinyPlanetPosition = target.position;
        distance = planet.CameraDistance;
        destinyPlanetDistance = distance;
        desiredDistance = distance;
        UpdatePosition(newRotation, desiredDistance); 
    }

    /// <summary>
    /// Starts a transition toward the view angles of the named side plus the corrections. It uses
    /// the current target and expects destinyPlanetDistance to be set already, as FindPlayer does
    /// before calling it.
    /// </summary>
    public void GotoFace(CubeWorld world, string sidename, float HorizontalAngleCorrection, float VerticalAngleCorrection)
    {
        getDesitinyAngles(world, sidename);
        horizontalDestiny += HorizontalAngleCorrection;
        verticalDestiny += VerticalAngleCorrection;
        Quaternion dir = Quaternion.Euler(verticalDestiny, horizontalDestiny, 0);
        Quaternion newRotation = (target.rotation * Quaternion.Inverse(world.initialQuaternion)) * dir; 								
        targetRotation = newRotation;
        destinyPlanetPosition = target.position;
        // Predicted rotation time in seconds. This local is separate from the findingTime field.
        float findingTime = Quaternion.Angle(camTransform.rotation,targetRotation) / findPlayerSpeedRotation;
        float findingTimeMov = Vector3.Distance(targetLookAt,destinyPlanetPosition);
        // Look-at moves shorter than 1 unit count as taking no time.
        if (Vector3.Distance(targetLookAt,destinyPlanetPosition) < 1.0f)
        {
            findingTimeMov = 0;
        }
        findingTimeMov /= findPlayerSpeedMovement;
		
        float findingTimeZoom = Mathf.Abs(destinyPlanetDistance-distance)/findZoomSpeed;
		
        // The slower of rotation and movement sets the pace. Example: 90 degrees at 150 is 0.6 s
        // and 12 units at 40 is 0.3 s, so rotation paces, movement gets 0.5, and a 3-unit zoom at
        // 8 (0.375 s) gets 0.625. Equal times leave syncMode and the factors as they were.
        if (findingTime != 0 && findingTimeMov != 0)
        {
            if (findingTime > findingTimeMov)
            {
                syncMode = SyncMode.SyncRotation;
                findRotationSinc = 1;
                findMovementSinc = findingTimeMov/findingTime;
                findZoomSinc = findingTimeZoom/findingTime;
            } else if (findingTime < findingTimeMov)
            {
                syncMode = SyncMode.SyncMovement;
                findRotationSinc = findingTime/findingTimeMov;
                findMovementSinc = 1;
                findZoomSinc = findingTimeZoom /findingTimeMov;
            } 			
        } else if(findingTime != 0)
        {
            // Only rotation is needed; zoom is scaled to the rotation's duration.
            syncMode = SyncMode.SyncRotation;
            findRotationSinc = 1;
            findZoomSinc = findingTimeZoom /findingTime;
            findMovementSinc = 1;
        } else if(findingTimeMov != 0)
        {
            // Only movement is needed; zoom is scaled to the movement's duration.
            syncMode = SyncMode.SyncMovement;
            findRotationSinc = 1;
            findZoomSinc = findingTimeZoom /findingTimeMov;
            findMovementSinc = 1;	       
        }
				
        desiredDistance = destinyPlanetDistance;
        isFindingFace = true;
    }

    public bool IsFindingFace
    {
        get
        {
            return isFindingFace;
        }
    }

    public bool IsPlayingIntroMovement
    {
        get
        {
            return this.isPlayingIntroMovement;
        }
    }

    public float DistanceToPlanet
    {
        get { return distance; }
    }

    /// <summary>
    /// True under the same held-time condition that lets LateUpdate apply rotation.
    /// </summary>
    public bool isRotating
    {
        get
        {
            return holdMouseTime < clickTime;
        }
    }

    /// <summary>
    /// Does nothing when there is no next world; MoveToPreviousPlanet works the same way.
    /// </summary>
    public void MoveToNextPlanet()
    {
        if (this.planet.NextWorld != null)
        {
            GotoPlanet(planet.NextWorld);
        }
    }

    public void MoveToPreviousPlanet()
    {
        if (this.planet.PreviousWorld != null)
        {
            GotoPlanet(planet.PreviousWorld);
        }
    }

    /// <summary>
    /// Ignored while a transition is running. Keeps the current rotation and moves the look-at
    /// point and radius to the new planet, with movement setting the pace. Example: a 4-unit zoom
    /// at 8 takes 0.5 s and a 20-unit move at 40 takes 0.5 s, giving a zoom factor of 1.
    /// </summary>
    public void GotoPlanet(CubeWorld destinationWorld)
    {
        if (!isFindingFace)
        {
            target = destinationWorld.transform;
			
            destinyPlanetPosition = target.position;			
            destinyPlanetDistance = destinationWorld.CameraDistance;
            // A goal equal to the current rotation means the rotation test is already met.
            targetRotation = camTransform.rotation;
            findMovementSinc = 1;
            findRotationSinc = 1;
            syncMode = SyncMode.SyncMovement;
			
            if (destinyPlanetDistance != distance)
            {
                float findingTimeZoom = Mathf.Abs(destinyPlanetDistance-distance)/findZoomSpeed;
                float findingTimeMov = Vector3.Distance(destinyPlanetPosition,targetLookAt)/findPlayerSpeedMovement;
                findZoomSinc = findingTimeZoom / findingTimeMov;
            } else
            {
                findZoomSinc = 1;
            }
            isFindingFace = true;
            planet = destinationWorld;
        }
    }

    /// <summary>
    /// Finds the player's planet and face, sets the zoom goal, then hands over to GotoFace. Nothing
    /// happens if the player is over no block.
    /// </summary>
    public void FindPlayer(float xAngleCorrection, float yAngleCorrection)
    {
        cachePlayer();
        CubeWorld playerPlanet;
        Transform side = playControl.GetWorldFace(out playerPlanet);
        if (side == null)
            return;
        // Checked before target is overwritten below.
        bool sameDest = target == playerPlanet.transform;
		
        target = playerPlanet.transform;
        destinyPlanetPosition = target.position;
        if (sameDest)
        {
            // Both branches give desiredDistance, since the else branch runs only when distance
            // already equals it.
            if (distance != desiredDistance)
            {
                destinyPlanetDistance = desiredDistance;
            } else
            {
                destinyPlanetDistance = distance;
            }
        } else
        {
            destinyPlanetDistance = playerPlanet.CameraDistance;
        }
        planet = playerPlanet;
        GotoFace(playerPlanet, side.name,xAngleCorrection, yAngleCorrection);
    }

    void getDesitinyAngles(CubeWorld world, string side)
    {
        Vector2 angles = world.getLookAngles(side);
        horizontalDestiny = angles.x;
        verticalDestiny = angles.y;	
    }

    /// <summary>
    /// Turns off the in-game effects, turns on the pause effects and pauses each subcamera. The
    /// effect arrays may be null, but SubCameras must be set.
    /// </summary>
    public void Pause()
    {
        EnablePauseEffects();
		
        for (int i = 0; i < SubCameras.Length; i++)
        {
            SubCameras[i].Pause();
        }
    }

    public void UnPause()
    {
        DisablePauseEffects();
		
        for (int i = 0; i < SubCameras.Length; i++)
        {
            SubCameras[i].UnPause();
        }
    }

    private void EnablePauseEffects()
    {
        if (InGameActiveEffects != null)
        {
            for (int i = 0; i < InGameActiveEffects.Length; i++)
            {
                InGameActiveEffects[i].enabled = false;
            }
        }
        if (PauseActiveEffects != null)
        {
            for (int i = 0; i < PauseActiveEffects.Length; i++)
            {
                PauseActiveEffects[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// The reverse of EnablePauseEffects: pause effects go off first, then in-game effects come on.
    /// </summary>
    private void DisablePauseEffects()
    {
        if (PauseActiveEffects != null)
        {
            for (int i = 0; i < PauseActiveEffects.Length; i++)
            {
                PauseActiveEffects[i].enabled = false;
            }
        }
        if (InGameActiveEffects != null)
        {
            for (int i = 0; i < InGameActiveEffects.Length; i++)
            {
                InGameActiveEffects[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// Animates from the intro pose to the initial angles and the planet's CameraDistance at the
    /// intro speeds. LateUpdate chooses those speeds because isPlayingIntroMovement is set. The
    /// look-at point is not moved, so it must already sit on target.position, as SetStartPosition
    /// leaves it.
    /// </summary>
    public void PerformInitialMovement()
    {
        horizontalDestiny = InitialHorizontalRotation;
        verticalDestiny = InitialVerticalRotation;
        Quaternion dir = Quaternion.Euler(verticalDestiny, horizontalDestiny, 0);
        Quaternion newRotation = (target.rotation * Quaternion.Inverse(planet.initialQuaternion)) * dir; 										
        targetRotation = newRotation;
        destinyPlanetDistance = planet.CameraDistance;
        float findingTime = Quaternion.Angle(camTransform.rotation,targetRotation) / introRotationSpeed;
        float findingTimeZoom = Mathf.Abs(Mathf.Abs(destinyPlanetDistance) - Mathf.Abs(distance)) / introZoomSpeed;
        findMovementSinc = 1;
        findRotationSinc = 1;
        findZoomSinc = 1;
	
        // Zoom paces by default. When rotation is needed it paces instead: 45 degrees at 150 is
        // 0.3 s and 5 units at 25 is 0.2 s, so the zoom factor is 0.667.
        syncMode = SyncMode.SyncZoom;
        if (findingTime != 0)
        {
            findRotationSinc = 1;
            findZoomSinc = findingTimeZoom / findingTime;
            syncMode = SyncMode.SyncRotation;
        } 
        isFindingFace = true;
        isPlayingIntroMovement = true;
    }

    /// <summary>
    /// Restarts at full strength even mid-shake. No position is saved, because UpdatePosition
    /// rebuilds the position every frame.
    /// </summary>
    public void Shake()
    {
        this.shaking = true;
        this.shakingTime = 0;
    }

    public void StopShaking()
    {
        if (!shaking)
            return;
        this.shakingTime = 0;
        shaking = false;
    }
}
