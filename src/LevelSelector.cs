/*
 * Drives one level icon on the world map. Start reads the player's progress to pick a collider
 * size, icon materials, objective markers and a base scale, and flags whether this icon should be
 * selected when the map loads. Each frame, Update eases the scale toward a target that hover enter
 * and exit set. With a controller, the focused icon reads the direction buttons and passes focus
 * to a neighbor by calling OnMouseExit on itself and OnMouseEnter on the neighbor, and the OK
 * button asks the MapController to load the level.
 */
using UnityEngine;
using System.Collections;

public class LevelSelector : MonoBehaviour {
	public int world;
	public int level;
	
	public bool overrideChallengeLoad = false; 
	public Transform newIcon;
	public Transform undiscoveredIcon;
	public Transform levelIcon;
	public MeshRenderer levelIconMesh;
	public MeshRenderer levelIconFrameMesh;
	public GameObject objetive1;
	public GameObject objetive2;
	public GameObject objetive3;
	public GameObject backParticles;
	public MeshRenderer objetive1Background;
	public MeshRenderer objetive2Background;
	public MeshRenderer objetive3Background;
	public MeshRenderer objetive1Frame;
	public MeshRenderer objetive2Frame;
	public MeshRenderer objetive3Frame;
	public Material levelIconMaterial;
	public Material levelIconCompletedMaterial;
	public Material objetiveFrameCompletedMaterial;
	public Material objetiveBackgroundCompletedMaterial;
	public Mesh BigMeshCollider;
	public Mesh SmallMeshCollider;
	public AudioSource overSound;
	public AudioSource clickSound;
	public AudioSource discoveredSound;
	
	/// <summary>
	/// Neighbors reached with the controller's direction buttons; a null neighbor blocks that
	/// direction.
	/// </summary>
	[Header ("planetary selection")]
	public LevelSelector upLevel;
	public LevelSelector downLevel;
	public LevelSelector rightLevel;
	public LevelSelector leftLevel;	
	
	
	
	/// <summary>
	/// These are multiplied in Start: a played level gets playedScale times apparentScale, 0.5
	/// times 1 = 0.5, and hovering adds mouseOverScreenScale to give a target of 0.7.
	/// </summary>
	public float apparentScale = 1;
	public float unplayedScale = 1;
	public float playedScale = .5f;
	public float mouseOverScreenScale = .2f;
	
	float currentScale = 1f;
	float nextScale = 1f;
	float baseScale = 1f;
	
	Transform thisTrans;
	
	bool allowLevel = false;
	
	MapController map;
	
	bool isOver = false;
	
	/// <summary>
	/// Set by OnMouseEnter so that this icon's next Update returns early, and the button press that
	/// moved focus here can't be read again in the same frame and move focus on.
	/// </summary>
	bool justSelected = false;
	
	/// <summary>
	/// Latched on the first controller use, so the initial focus is given only once.
	/// </summary>
	bool gamepadConnected = false;
	bool forceSelect = false;
	PlayMakerFSM fsm;
	
	void Start () {
		thisTrans = transform;
		
		bool isLevelShowed = UserData.levelHasBeenShowedInMap(world, level);
		
		map = (MapController) FindObjectOfType (typeof(MapController));

		fsm = GetComponent<PlayMakerFSM>();
		baseScale = currentScale * apparentScale;
		
		allowLevel = UserData.IsLevelUnlocked(world, level);
		
		// A locked level, or an unlocked one not yet shown on the map, takes the else branch:
		// small collider, with the icon and all markers hidden.
		if (UserData.IsLevelUnlocked(world, level) && isLevelShowed) {
			((MeshCollider) collider).sharedMesh = BigMeshCollider;
			levelIconMesh.material = levelIconMaterial;
			undiscoveredIcon.gameObject.SetActive(false);
			
			int completedObjectives = 0;
			completedObjectives = UserData.GetLevelCompletedObjetiveCount(world, level);
			// With zero completed objectives the new badge stays and the icon uses unplayedScale.
			if (completedObjectives != 0) {
				newIcon.gameObject.SetActive(false);
				baseScale = playedScale * apparentScale;
			}else{
				baseScale = unplayedScale * apparentScale;
			}
			
			bool isCompleted = false;
			int objectiveCount = UserData.GetLevelObjetiveCount(world, level);

			isCompleted = UserData.IsLevelCompleted(world, level);
			
			// One objective or none hides all three markers. Two objectives hide only the third.
			// Each marker that stays visible switches to the completed materials when the level is
			// completed or enough objectives are done.
			if (objectiveCount <= 1) {
				objetive1.SetActive(false);
				objetive2.SetActive(false);
				objetive3.SetActive(false);
			}else{				
				if (objectiveCount <3) {
					objetive3.SetActive(false);
				}

				if (objectiveCount <2) {
					objetive2.SetActive(false);
				}
				
				if (isCompleted || completedObjectives >= 1) {
					objetive1Background.material = objetiveBackgroundCompletedMaterial;
					objetive1Frame.material = objetiveFrameCompletedMaterial;			
				}
				if (isCompleted || completedObjectives >= 2) {
					objetive2Background.material = objetiveBackgroundCompletedMaterial;
					objetive2Frame.material = objetiveFrameCompletedMaterial;
				}
				if (objectiveCount >=3) {
					if (isCompleted || completedObjectives >= 3) {
						objetive3Background.material = objetiveBackgroundCompletedMaterial;
						objetive3Frame.material = objetiveFrameCompletedMaterial;
					}
				}
			}
			
			
			if (isCompleted) {
				levelIconFrameMesh.material = levelIconCompletedMaterial;
				backParticles.SetActive(false);
			}
			
		}else{
			((MeshCollider) collider).sharedMesh = SmallMeshCollider;
		
			newIcon.gameObject.SetActive(false);
			
			objetive1.SetActive(false);
			objetive2.SetActive(false);
			objetive3.SetActive(false);
			levelIcon.gameObject.SetActive(false);
			
		}
		
		thisTrans.localScale = new Vector3(baseScale, baseScale, baseScale);
		currentScale = baseScale;
		nextScale  = baseScale;
		
		// Forced selection goes to level 1 of every world other than the current one, and to the
		// current level in the current world.
		if (world != UserData.getCurrentWorld() && level == 1) {
			forceSelect = true;
		}else if (world == UserData.getCurrentWorld() && level == UserData.getCurrentLevel()) {
			forceSelect = true;
		}
		
	}
	
	public bool SelectOnLoad {
		get { return forceSelect; }
	}
	
	public void Select() {
		if (GameInput.UsingAController) {
			StartCoroutine(SelectLevel());
		}
	}
	
	IEnumerator SelectLevel() {
		yield return new WaitForSeconds(.1f);
		OnMouseEnter();
	}
	
	void Update () {
		if (nextScale != currentScale) {
			// SmoothStep with t = 0.5 moves halfway each frame: from 1 toward 1.2 it gives 1.1,
			// then 1.15, and so on until the two values are equal.
			currentScale = Mathf.SmoothStep(currentScale, nextScale, .5f);
			thisTrans.localScale = new Vector3(currentScale, currentScale, currentScale);
		}
		
		if (justSelected) {
			justSelected = false;
			return;
		}
		
		if (GameInput.UsingAController) {
			if (!gamepadConnected) {
				gamepadConnected = true;
				if (world != UserData.getCurrentWorld() && level == 1) {
					OnMouseEnter();
				}else if (world == UserData.getCurrentWorld() && level == UserData.getCurrentLevel()) {
					OnMouseEnter();
				}
			}
			
			if (isOver) {
				if (GameInput.GetButtonDown("GUI LEFT") && leftLevel != null) {
					OnMouseExit();
					leftLevel.OnMouseEnter();
				}else if (GameInput.GetButtonDown("GUI RIGHT") && rightLevel != null) {
					OnMouseExit();
					rightLevel.OnMouseEnter();					
				}else if (GameInput.GetButtonDown("GUI UP") && upLevel != null) {
					OnMouseExit();
					upLevel.OnMouseEnter();
				}else if (GameInput.GetButtonDown("GUI DOWN") && downLevel != null) {
					OnMouseExit();
					downLevel.OnMouseEnter();					
				}else if (GameInput.GetButtonDown("GUI OK")) {
					OnMouseDown();
				}
			}
		}
	}
	
	void OnMouseEnter() {
		// Hover is ignored when the main camera has no OrbitMouse or while that camera is
		// rotating.
		if (Camera.main.GetComponent<OrbitMouse>()==null) return;
		if (Camera.main.GetComponent<OrbitMouse>().isRotating) return;
		
		overSound.Play();
				
		nextScale = mouseOverScreenScale + baseScale;
		isOver = true;
		justSelected = true;
		
		if (GameInput.UsingAController) {
			// The FSM hears hover events only when a controller is in use.
			fsm.SendEvent("MOUSE ENTER");
		}
	}
	
	void OnMouseExit() {
		// Ignored while the camera rotates, the same as in OnMouseEnter, so the hover state stays
		// put during rotation; with no orbit camera it always resets.
		if (Camera.main.GetComponent<OrbitMouse>()!=null && Camera.main.GetComponent<OrbitMouse>().isRotating) return;
		
		nextScale = baseScale;
		isOver = false;
		
		if (GameInput.UsingAController) {
			fsm.SendEvent("MOUSE EXIT");
		}
	}
	
	public void PlayDiscoveredSound() {
		// Skipped while already playing, so repeated calls don't restart the clip.
		if (discoveredSound.isPlaying) return;
		discoveredSound.Play();
	}
	
	void OnMouseDown() {
		// Locked levels, and clicks made while a level is loading, do nothing.
		if (allowLevel && !map.IsLoadingLevel) {
			
			clickSound.Play();
			map.RequestLoadLevel(world, level);
		}
	}
}
