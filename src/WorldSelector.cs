/*
 * Runs one world icon on a map. Start writes the scene's level count to UserData when it differs,
 * then UpdateIcon picks collider, icons, materials and scale from stored progress. Update eases
 * the scale toward nextScale, which hover and click set, and lets the current world's icon pass a
 * controller press to a neighbouring world through SelectWorld, which can end in OnMouseDown and
 * its CLICKED event.
 */
using UnityEngine;

public class WorldSelector : MonoBehaviour
{	
	public int world;
	public int levelCount;
	public Transform newIcon;
	public Transform undiscoveredIcon;
	public Transform levelIcon;
	public MeshRenderer levelIconMesh;
	public MeshRenderer levelIconFrameMesh;
	public Material FrameMaterial;
	public Material BackgroundMaterial;
	public Material worldIconCompletedMaterial;
	public Material worldCompletedBackgroundMaterial;
	public Material currentWorldFrameMaterial;
	public Material currentWorldBacgroundMaterial;
	
	public Mesh BigMeshCollider;
	public Mesh SmallMeshCollider;
	
	public AudioSource OverSound;
	public AudioSource SelectionSound;
	
	public WorldSelector NextWorld;
	public WorldSelector PreviousWorld;
	
	public float minScale = 0.03f;
	public float maxScale = 0.04f;
	
	private float currentScale;
	private float nextScale;
	private Transform thisTrans;
	/// <summary>
	/// Set on each world SelectWorld reaches; it blocks that world's next controller press while it
	/// is the current world, then clears.
	/// </summary>
	private bool gamepadSelected;
	
	void Start ()
	{
		currentScale = minScale;
		nextScale = minScale;
		thisTrans = transform;
		
		if (UserData.GetLevelCount(world) != levelCount)
		{
			UserData.SetLevelCount(world, levelCount);
		}
		
		UpdateIcon();
	}
	
	public void UpdateIcon()
	{
		bool hasBeenShowed = UserData.worldHasBeenShowedInMap(world);
		
		// Shown worlds are displayed in full when level 1 is unlocked; worlds 4 and 8 need only to
		// have been shown.
		if ((UserData.IsLevelUnlocked(world, 1) && hasBeenShowed) || (world == 4 && hasBeenShowed) || (world == 8 && hasBeenShowed))
		{
			((MeshCollider)collider).sharedMesh = BigMeshCollider;
			undiscoveredIcon.gameObject.SetActive(false);
		
			// This stays true only when every level from 1 to levelCount is completed; it picks the
			// completed materials.
			bool allCompleted = true;
			bool unchecked_levels = false;
			for (int i = 1; i <= levelCount; ++i)
			{
				if (!UserData.IsLevelCompleted(world, i))
				{
					allCompleted = false;
				}
				// Any unlocked level with zero completed objectives turns on the new icon, e.g.
				// level 2 unlocked and untouched.
				if (UserData.GetLevelCompletedObjetiveCount(world, i) == 0 && UserData.IsLevelUnlocked(world, i))
				{
					unchecked_levels = true;
				}
			}
			newIcon.gameObject.SetActive(unchecked_levels);
			
			// The current world takes priority over the completed look and is held at maxScale.
			if (UserData.getCurrentWorld() == world)
			{
				currentScale = maxScale;
				nextScale = maxScale;
				levelIconFrameMesh.material = currentWorldFrameMaterial;
				levelIconMesh.material = currentWorldBacgroundMaterial;
			}
			else if (allCompleted)
			{
				currentScale = minScale;
				nextScale = minScale;
				levelIconFrameMesh.material = worldIconCompletedMaterial;
				levelIconMesh.material = worldCompletedBackgroundMaterial;
			}	
			else
			{
				currentScale = minScale;
				nextScale = minScale;
				levelIconFrameMesh.material = FrameMaterial;
				levelIconMesh.material = BackgroundMaterial;
			}
			// Both scales are now equal, so Update would not write this one.
			transform.localScale = new Vector3(currentScale, currentScale, currentScale);
		}
		else
		{
			((MeshCollider)collider).sharedMesh = SmallMeshCollider;
			newIcon.gameObject.SetActive(false);
			levelIcon.gameObject.SetActive(false);
		}
	}
	
	void Update ()
	{
		if (nextScale != currentScale)
		{
			// With t = 0.5 SmoothStep gives the midpoint, so 0.03 toward 0.04 goes 0.035, then
			// 0.0375, halving the gap each frame.
			currentScale = Mathf.SmoothStep(currentScale, nextScale, 0.5f);
			thisTrans.localScale = new Vector3(currentScale, currentScale, currentScale);
		}
		if(UserData.getCurrentWorld() == world)
		{
			if(GameInput.UsingAController)
			{
				if(GameInput.GetButtonDown("Previous Planet") && PreviousWorld != null && !gamepadSelected)
				{
					PreviousWorld.SelectWorld(false);
				}
				if(GameInput.GetButtonDown("Next Planet") && NextWorld != null && !gamepadSelected)
				{
					NextWorld.SelectWorld(true);
				}
				if(gamepadSelected)
				{
					gamepadSelected = false;
				}
			}
		}
	}
	
	void OnMouseEnter()
	{
		// The current world's icon stays at maxScale and ignores hover.
		if (UserData.getCurrentWorld() == world)
		{
			return;
		}

		nextScale = maxScale;
		OverSound.Play();
	}

	void OnMouseExit()
	{
		if (UserData.getCurrentWorld() == world)
		{
			return;
		}

		nextScale = minScale;
	}
	
	void OnMouseDown()
	{
		if (UserData.getCurrentWorld() == world)
		{
			return;
		}
		
		SelectionSound.Play();
		
		currentScale = maxScale;
		nextScale = maxScale;
		GetComponent<PlayMakerFSM>().SendEvent("CLICKED");
	}
	
	private void SelectWorld(bool next)
	{
		bool hasBeenShowed = UserData.worldHasBeenShowedInMap(world);
		gamepadSelected = true;
		
		// Worlds 4 and 8 get no exception here, unlike UpdateIcon; a locked or unshown world
		// passes the request on in the same direction, and the chain stops without a selection at
		// the end.
		if ((UserData.IsLevelUnlocked(world, 1) && hasBeenShowed))
		{
			OnMouseDown();
		}
		else if(next)
		{
			if(NextWorld != null)
			{
				NextWorld.SelectWorld(true);
			}
		}
		else if(!next)
		{
			if(PreviousWorld != null)
			{
				PreviousWorld.SelectWorld(false);
			}
		}
	}
}
