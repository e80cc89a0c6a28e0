/*
 * Counts laser hits on a breakable block frame by frame. LaserHit raises the count while
 * enableHits is set, and Update reads the count and clears it every frame. Counter marks on each
 * holder fade in or out as the count changes. When the count reaches meltingHits, the block hides
 * its visuals, plays the explosion, a gamepad notification and a camera shake, and turns off its
 * colliders. RestoreAfterRestart undoes all of this, leaves hits disabled and sends RESTARTLEVEL
 * to the PlayMaker machine.
 */
using UnityEngine;
using System.Collections;

public class MeltingBlock : MonoBehaviour {

	public Transform explosionPosition;

	public GameObject explosionObject;
	GameObject fxObj;

	public GameObject hideonDie;

	/// <summary>
	/// This is also the number of marks per holder, so each holder needs children named Mark0 up to
	/// Mark(meltingHits-1).
	/// </summary>
	public int meltingHits = 1; 
	
	private int currentHits;
	
	bool destroyed;
	
	/// <summary>
	/// Starts false and goes back to false on restart; while it is false, LaserHit is ignored and
	/// Update does nothing.
	/// </summary>
	[HideInInspector]
	public bool enableHits;
	
	public Collider laserCollider;
	public Collider dynamicCollider;

	public Transform[] counterHolders;
	public Mesh CounterMesh;
	public Material CounterMaterial;

	public Color InactiveCounterColor;
	public Color ActiveCounterColor;
	
	/// <summary>
	/// Rows are holders and columns are mark indices. The array stays null when CounterMesh is
	/// unset, and that turns off all mark handling.
	/// </summary>
	Renderer[,] CounterMarks;
	public float markChangeTime = 0.35f;
	public float markRadius = 0.25f;
	
	public PlayMakerFSM fsm;
	
	public GamepadNotification explosionNotification;
	
	OrbitMouse camera;
		
	// Use this for initialization
	void Start () {
		// The explosion effect is created once, parented to the block with the block's scale, and
		// kept inactive until the block breaks.
		fxObj = Instantiate(explosionObject, explosionPosition.position, explosionPosition.rotation) as GameObject;
		fxObj.transform.localScale = transform.localScale;
		fxObj.transform.parent = transform;
		fxObj.SetActiveRecursively(false);
		// The OrbitMouse found in the scene here is the one shaken when the block explodes.
		camera = (OrbitMouse)FindObjectOfType(typeof(OrbitMouse));

		if(CounterMesh != null) {
			CounterMarks = new Renderer[counterHolders.Length,meltingHits];
			for(int i = 0; i < counterHolders.Length; i++) {
				for(int j = 0; j < meltingHits; j++) {
					CounterMarks[i,j] = counterHolders[i].FindChild("Mark"+j).renderer;
				}
			}
		}
		previousHits = 0;
	}
	
	public void RestoreAfterRestart() {
		// Coroutines are stopped first so a fade still running can't recolor a mark after the
		// colors are reset below.
		StopAllCoroutines();
		destroyed = false;
		currentHits = 0;
		previousHits = 0;
		enableHits = false;
		if(CounterMarks != null) {
			for(int i = 0; i < counterHolders.Length; i++) {
				for(int j = 0; j < meltingHits; j++) {
					CounterMarks[i,j].material.color = InactiveCounterColor;
					CounterMarks[i,j].material.SetColor("_Emission", InactiveCounterColor);
				}
			}
		}
		hideonDie.SetActiveRecursively(true);
		if(laserCollider != null) {
			laserCollider.enabled = true;
		}
		if(dynamicCollider != null) {
			dynamicCollider.enabled = true;
		}
		fxObj.SetActiveRecursively(false);
		
		fsm.SendEvent("RESTARTLEVEL");
	}
	
	void Update () {
		if(!enableHits) {
			return;
		}
		if(destroyed) {
			return;
		}
		// Hits are counted per frame and cleared at the end of Update, so only a beam hitting in
		// the same frame keeps the count up; the block breaks when that count reaches meltingHits.
		if(currentHits >= meltingHits) {
			destroyed = true;
			hideonDie.SetActiveRecursively(false);
			
			fxObj.SetActiveRecursively(true);
			fxObj.animation.Play("explosion");
			GamepadNotificationPlayer.Player.PlayNotification(explosionNotification);
			camera.Shake();
			if(laserCollider != null) {
				laserCollider.enabled = false;
			}
			if(dynamicCollider != null) {
				dynamicCollider.enabled = false;
			}
		}	
		else {
			
			
			if(CounterMesh != null) {
				// Marks with index currentHits up to previousHits-1, those of the lost beams, fade
				// out. For 3 down to 1 that is index 1 and 2; the extra call below fades mark 0 once
				// more when the count reaches 0.
				if(previousHits > currentHits) {
					for(int i = currentHits; i < previousHits; i++) {
						StartCoroutine(LightMark(false, i));
					}
					if(currentHits == 0) {
						StartCoroutine(LightMark(false, 0));
					}
				}
				else if(previousHits < currentHits) {
					// Going from 1 to 3 hits lights indices 0, 1 and 2, so mark 0 is lit a second
					// time. Going up from 0, the first call gets -1, which LightMark ignores.
					for(int i = previousHits; i <= currentHits; i++) {
						StartCoroutine(LightMark(true, i-1));
					}
				}
			}
			// This line is skipped on the frame the block breaks, so previousHits keeps the count
			// from the frame before.
			previousHits = currentHits;
		}		
		// After the block breaks, Update returns before reaching this line, so LaserHit keeps
		// adding to currentHits until RestoreAfterRestart sets it to zero.
		currentHits = 0;
	}	
	
	int previousHits;
	
	/// <summary>
	/// Fades mark index on every holder from one color to the other over markChangeTime seconds,
	/// then sets the end color exactly.
	/// </summary>
	IEnumerator LightMark(bool light, int index) {
		if(index <= -1) {
			yield break;
		}
		Color initial;
		Color final;
		if(light) {
			initial = InactiveCounterColor;
			final = ActiveCounterColor;
		}
		else {
			initial = ActiveCounterColor;
			final = InactiveCounterColor;
		}
		float t = 0;
		while(t < markChangeTime) {
			// t/markChangeTime climbs from 0 towards 1; at 60 frames per second, a markChangeTime
			// of 0.35 gives a fade of about 21 frames.
			Color color = Color.Lerp(initial, final, t/markChangeTime);
			
			for(int i = 0; i < counterHolders.Length; i++) {
				CounterMarks[i,index].material.color = color;
				CounterMarks[i,index].material.SetColor("_Emission", color);
				
			}
			yield return 0;
			t += Time.deltaTime;
		}
		for(int i = 0; i < counterHolders.Length; i++) {
			CounterMarks[i,index].material.color = final;
			CounterMarks[i,index].material.SetColor("_Emission", final);
		}
	}
	
	/// <summary>
	/// Every call in a frame adds one, so two calls in the same frame give a count of 2.
	/// </summary>
	void LaserHit(LaserHitInfo info) {
		if(!enableHits) {
			return;
		}
		currentHits ++;
		
	}
}
