/*
 * Turns clicks and stick directions into routes for a NavigationNavigator, working on the block
 * found by a downward raycast. A click goes through SetDestiny into findRoute. findRoute checks
 * state, requires both blocks to share a parent face, shows the destination cursor and asks the
 * navigator for a route. Stick input goes through SetGamepadDestiny, which follows the gamepad
 * link best aligned with the direction. Update drives sound, cursor and child rotators from the
 * navigator's moving state, and rejected requests play a short red-eye sequence. OrbitMouse calls
 * GetWorldFace to find the player's planet and face.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Logic/Player Control")]
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Height of the editor gizmo line; getBlockAtPosition uses its own 0.5 offset.
    /// </summary>
    private const float RAYCOLLISIONHEIGHTOFFSET = 0.1f;
    private Level level;
    public soundRandomizer clickSounds;
    public soundRandomizer wrongSounds;
    public AudioSource movingSound;
    public bool canBeControlled = true;
    public RandomRotator[] childRotaros;
    public Transform DestinationCursor;
    public Material EyeMaterial;
    public Material RedEyeMaterial;
    public GameObject Eye;
    public GameObject EyeBall;
    public GameObject PositionLights;
    public GameObject WrongPathLights;
    public GamepadNotification wrongPathNotification;
    private Transform objTransform;
    private GameObject cursorObject;
    private SphereCollider objCollider;
    private NavigationNavigator navigation;
    /// <summary>
    /// WorldSide and WorldColliders layers, built in Start and used by every block raycast.
    /// </summary>
    private int WorldCollisionMask;
    private OrbitMouse orbital;
    /// <summary>
    /// IsMoving from the previous frame, used to catch the frame on which movement starts.
    /// </summary>
    private bool navigationWasMoving;
    private bool redEyePlaying = false;
    private List<AutomaticNavigationPoint> navigationPoints;
    /// <summary>
    /// Block targeted by the last stick move. Repeat stick requests for the same block are ignored
    /// until a click route or ClearDestiny clears it.
    /// </summary>
    WorldBlock nextGamepadBlock;
	
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position + transform.up*RAYCOLLISIONHEIGHTOFFSET,transform.position + transform.forward + transform.up*RAYCOLLISIONHEIGHTOFFSET);
    }
    
    /// <summary>
    /// Needs a Level, an OrbitMouse and a SphereCollider in place.
    /// </summary>
    void Start()
    {
        level = (Level)FindObjectOfType(typeof(Level));
        // The cursor is cloned from the assigned object and the field then points at the clone, so
        // later positioning moves the clone.
        cursorObject = (GameObject)Instantiate(DestinationCursor.gameObject);
        DestinationCursor = cursorObject.transform;
        cursorObject = DestinationCursor.gameObject;
        cursorObject.SetActiveRecursively(false);
        navigation = GetComponent<NavigationNavigator>();
        // Each mask bit is 1 shifted by the layer index (layer 8 gives 256); OR joins the two
        // layers.
        int worldLayerCollision = 1 << LayerMask.NameToLayer("WorldSide");
        int worldObjectLayerCollision = 1 << LayerMask.NameToLayer("WorldColliders");
        WorldCollisionMask = worldLayerCollision|worldObjectLayerCollision;
        orbital = (OrbitMouse)FindObjectOfType(typeof(OrbitMouse));
        objTransform = transform;
        objCollider = (SphereCollider)collider;
        navigationWasMoving = false;
    }
    
    /// <summary>
    /// Returns true only when a route was handed to the navigator. A zero direction is rejected
    /// before Normalize.
    /// </summary>
    public bool SetGamepadDestiny(Vector3 direction)
    {
        if (direction == Vector3.zero)
        {
            return false;
        }
        direction.Normalize();
        int worldLayerCollision = 1 << LayerMask.NameToLayer("WorldSide");
        int worldObjectLayerCollision = 1 << LayerMask.NameToLayer("WorldColliders");
        int dynamicLayerCollision = 1 << LayerMask.NameToLayer("Dynamic Colliders");
        int playerAvoidLayerCollision = 1 << LayerMask.NameToLayer("Avoid Player");
        int playerCollisionMask = worldLayerCollision|worldObjectLayerCollision|dynamicLayerCollision|playerAvoidLayerCollision;
        
        float directionThreshold = 0.8f;
        if (!canBeControlled)
        {
            return false;
        }
        if (this.enabled == false)
        {
            return false;
        }
        if (level.IsPaused)
        {
            return false;
        }
        
        //Get current block
        WorldBlock currentBlock = getBlockAtPosition(objTransform.position);
        if (currentBlock == null)
        {
            return false;
        }

        GamepadNavigationPoint nav = currentBlock.gamepadNavigationPoint;
        int bestLink = -1;
        float bestLinkAngle = 180;
        float linkAngle = 0;
        bool reachable = false;
        // Angle between the player's facing and the wanted direction; it chooses the tolerance
        // below.
        float initialForwardLinkAngle = Vector3.Angle(objTransform.forward,direction);
        
        //Search link best aligned with desired direction
        for (int i = 0; i < nav.links.Length; i ++)
        {
            // Keeps the link with the smallest angle; with <=, the later link wins a tie. Starting
            // at 180 lets any link qualify, and with no links bestLink stays -1.
            linkAngle = nav.links[i].AngleTo(direction);
            if (linkAngle <= bestLinkAngle)
            {
                bestLink = i;
                bestLinkAngle = linkAngle;
            }
        }
        //Check if the link is reachable
        if (bestLink >= 0 && (!nav.links[bestLink].Dynamic || (nav.links[bestLink].Dynamic && nav.links[bestLink].canReachEnd)))
        {
            // A static link always counts as reachable; a dynamic one only when canReachEnd. With
            // no links this stays false and the wrong animation plays.
            reachable = true;
        }

        NavigationRoute route = null;
        WorldBlock destinyBlock = null;
        // A direction more than 60 degrees off the facing needs a link within 30 degrees. One
        // within 60 degrees of the facing, or beyond 120 degrees, needs a link within 60. Example:
        // facing off by 90 with a link at 45 is rejected; facing off by 10 with a link at 45 is
        // accepted. A rejection here returns false silently.
        if (initialForwardLinkAngle > 60f && bestLinkAngle < 30f || ((initialForwardLinkAngle < 60f || initialForwardLinkAngle > 120f) && bestLinkAngle < 60f))
        {
            if (reachable)
            {
                //Create movement route 
                destinyBlock = nav.links[bestLink].Target.block;
                //Check if new desitny is the same than last time
                if (destinyBlock == nextGamepadBlock)
                {
                    // Asking again for the block already being reached starts no new route.
                    return false;
                }
                        
                float distance = Vector3.Distance(objTransform.position,currentBlock.transform.position);
                float angle = Vector3.Angle(this.transform.forward, direction);
                route = new NavigationRoute();
                route.AddStepaAtStart(objTransform.position);
                // If the player is still on the last stick target, at least smoothRadius from its
                // centre, and the turn is at most 95 degrees, the route first passes through that
                // block's centre.
                if ((currentBlock == nextGamepadBlock && distance >= navigation.smoothRadius && angle <= 95f))
                {
                    route.AddStep(currentBlock.transform.position);
                }
                route.AddStep(destinyBlock.transform.position);
            }
        }
        if (!reachable)
        {
            // Plays whenever the best link is unreachable, even if the angle test also rejected
            // it.
            PlayWrongAnimations();
        }
        
        //Do the movement
        if (route != null)
        {	
            nextGamepadBlock = destinyBlock;
            CubeWorld world;
            Transform side = GetWorldFace(out world);
            // The click sound plays only when starting from rest.
            if (!navigation.IsMoving)
            {
                //Do clicking animation
                clickSounds.PlaySound();
            }
            navigation.Navigate(route, side);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// While paused the moving sound stops; navigationWasMoving is cleared only if that sound was
    /// playing.
    /// </summary>
    void Update()
    {
        if (level.IsPaused)
        {    
            if (movingSound.isPlaying)
            {
                movingSound.Stop();
                navigationWasMoving = false;
            }
            return;
        }
        // The destination cursor stays hidden while the camera is in a transition.
        if (orbital.IsFindingFace)
        {
            cursorObject.SetActiveRecursively(false);
        }
        //Fancy effects
        if (navigation.IsMoving && !navigationWasMoving)
        {
            // On the first moving frame, the child rotators stop and the moving sound starts.
            EnableChildRotators(false);
            if (!movingSound.isPlaying)
            {
                movingSound.Play();
            }
        }

        navigationWasMoving = navigation.IsMoving;
        // While idle or not controllable, the rotators are re-enabled every frame. The cursor is
        // hidden only while the moving sound was still playing, which is the frame movement ends.
        if (!navigation.IsMoving || !canBeControlled)
        {
            if (movingSound.isPlaying)
            {
                movingSound.Stop();
                cursorObject.SetActiveRecursively(false);
            }
            EnableChildRotators(true);
        }
        
    }
    
    public void ForceHideMovementCursor()
    {
        cursorObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Casts along the player's down direction from 0.5 above the position, up to 10 units, against
    /// the world mask; this is the player's down even for other positions. A hit without a
    /// WorldBlock must carry a WorldObject, whose Block is returned. Returns null when nothing is
    /// hit.
    /// </summary>
    public WorldBlock getBlockAtPosition(Vector3 position)
    {
        RaycastHit raycast;
        Ray raycastRay = new Ray(position + 0.5f*objTransform.up,-objTransform.up);
        
        if (Physics.Raycast(raycastRay,out raycast,10.0f,WorldCollisionMask))
        {
            WorldBlock block = raycast.collider.GetComponent<WorldBlock>();
            if (block != null)
            {
                return block;
            }
            block = raycast.collider.GetComponent<WorldObject>().Block;
            if (block != null)
            {
                return block;
            }
        }
        
        return null;
    }

    /// <summary>
    /// StartCoroutine runs findRoute up to its first yield return; it has none, so it finishes
    /// within this call.
    /// </summary>
    public void SetDestiny(Vector3 destiny)
    {
        StartCoroutine(findRoute(destiny));
    }
    
    IEnumerator findRoute(Vector3 destiny)
    {
        if (level == null)
        {
            yield break;
        }
        if (!canBeControlled)
        {
            yield break;
        }
        if (this.enabled == false)
        {
            yield break;
        }
        if (level.IsPaused)
        {
            yield break;
        }
        if (objTransform.position == destiny)
        {
            yield break;
        }
        WorldBlock thisHit = getBlockAtPosition(objTransform.position);
        WorldBlock targetHit = getBlockAtPosition(destiny);
        if (thisHit == null || targetHit == null)
        {
            yield break;
        }
        // Clicking the block already stood on while idle counts as a wrong move.
        if (thisHit == targetHit && !navigation.IsMoving)
        {
            PlayWrongAnimations();
            yield break;
        }
        Transform targetParent = targetHit.transform.parent;
        Transform thisHitParent = thisHit.transform.parent;
        // The block's parent is its face; clicks on a different face are ignored without feedback.
        if (targetParent != thisHitParent)
        {
            yield break;
        }
        //Normalize and project position and destiny
        Quaternion normalizeRotation = Quaternion.FromToRotation(thisHitParent.up,Vector3.up); 
        Vector3 normalizedDestiny = normalizeRotation*targetHit.transform.position;
        Vector3 normalizedPosition = normalizeRotation*base.transform.position;
        
        normalizeRotation = Quaternion.FromToRotation(Vector3.up,thisHitParent.up);
        destiny = normalizeRotation*new Vector3(normalizedDestiny.x,normalizedPosition.y,normalizedDestiny.z);
        if (objTransform.position == destiny)
        {    
            yield break;
        }
        // The cursor sits on the block centre and is aligned with the player's up.
        DestinationCursor.position = targetHit.transform.position;
        DestinationCursor.up = objTransform.up;
        cursorObject.SetActiveRecursively(true);
        
        
        //Get the route and start navigation
        bool contained;
        // The navigator receives its current bare route. A null route with contained set ends with
        // no wrong feedback and leaves the cursor shown.
        NavigationRoute route = navigation.FindRoute(objTransform.position,thisHit,targetHit,navigation.CurrentBareRoute,out contained);

        if (route == null && !contained)
        {
            PlayWrongAnimations();
            cursorObject.SetActiveRecursively(false);
            yield break; //No route available
        }

        
        if (route != null)
        {
            // The stick's last block no longer stands for the player's way once a click sends it elsewhere.
            nextGamepadBlock = null;
            CubeWorld world;
            Transform side = GetWorldFace(out world);
            navigation.Navigate(route,side);
            //Do clicking animation
            clickSounds.PlaySound();
        }    
    }

    /// <summary>
    /// Stops movement, forgets the stick target and hides the cursor.
    /// </summary>
    public void ClearDestiny()
    {
        navigation.StopNavigation();
        nextGamepadBlock = null;
        cursorObject.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// The face is the parent of the block under the player. With no block, both the result and
    /// PlayerWorld are null.
    /// </summary>
    public Transform GetWorldFace(out CubeWorld PlayerWorld)
    {
        WorldBlock facingBlock = getBlockAtPosition(transform.position);
        PlayerWorld = null;
        if (facingBlock == null)
        {
            return null;
        }
        PlayerWorld = facingBlock.World;
        return facingBlock.transform.parent;
    }
	
    public void TranslateTo(Vector3 newPosition)
    {
        objTransform.position = newPosition;
    }
	
    /// <summary>
    /// The list is created on first use; points are only stored here.
    /// </summary>
    public void AddNavigationPoint(AutomaticNavigationPoint np)
    {
        if (navigationPoints == null)
        {
            navigationPoints = new List<AutomaticNavigationPoint>();
        }
        navigationPoints.Add(np);
    }

    /// <summary>
    /// Also stops any navigation through ClearDestiny.
    /// </summary>
    public void ClearNavigationPoints()
    {
        if (navigationPoints != null)
        {
            navigationPoints.Clear();
        }
        ClearDestiny();
    }
	
    private void EnableChildRotators(bool enable)
    {
        if (childRotaros != null)
        {
            for (int i = 0; i < childRotaros.Length; i++)
            {
                if (enable)
                {
                    childRotaros[i].EnableRotation();
                } else
                {
                    childRotaros[i].DisableRotation();
                }
            }
        }
    }
    
	
    public void PlayWrongAnimations()
    {
        // The guard stops overlapping red-eye sequences. The flag is cleared only when the
        // coroutine finishes, about 0.5 s later (OnEnable runs it again if a deactivation stopped it).
        if (redEyePlaying)
        {
            return;
        }
        redEyePlaying = true;
        wrongSounds.PlaySound();
        StartCoroutine(SetRedEye());
    }

    void OnEnable()
    {
        // Deactivating the object stops SetRedEye before it clears the flag, so it runs again to its end.
        if (redEyePlaying)
        {
            StartCoroutine(SetRedEye());
        }
    }

    /// <summary>
    /// Silences all sounds. redEyePlaying is left set, so OnEnable can replay the sequence.
    /// </summary>
    void OnDisable()
    {
        if (movingSound.isPlaying)
        {
            movingSound.Stop();
        }
        clickSounds.StopSound();
        wrongSounds.StopSound();
    }

    /// <summary>
    /// Red eye materials, position lights off, wrong-path lights on and a notification; the
    /// wrong-path lights go off after 0.2 s. After another 0.3 s the materials and position lights
    /// are restored and the flag clears. WaitForSeconds counts scaled time.
    /// </summary>
    IEnumerator SetRedEye()
    {
        this.Eye.renderer.material = RedEyeMaterial;
        this.EyeBall.renderer.material = RedEyeMaterial;
        PositionLights.SetActiveRecursively(false);
        WrongPathLights.SetActiveRecursively(true);
        GamepadNotificationPlayer.Player.PlayNotification(wrongPathNotification);

        yield return new WaitForSeconds(0.2f);
        WrongPathLights.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.3f);
        this.Eye.renderer.material = EyeMaterial;
        this.EyeBall.renderer.material = EyeMaterial;
        PositionLights.SetActiveRecursively(true);
        redEyePlaying = false;
    }
}
