/*
 * Pulses target's scale at random: after a random wait it grows the chosen axes by a random amount
 * over a random time with SmoothStep easing, holds for a random wait, then shrinks back along the
 * same curve. The amount is added to startScale, not multiplied, so an offset of 0.5 on a scale of
 * 2 gives 2.5. DisableScalation restores startScale and clears the cycle; OnDisable does so too,
 * keeping the enabled flag, but only when a Level was found. A paused Level freezes the pulse.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Random Uniform Scale")]
public class RandomUniformScale : MonoBehaviour {
	private Level level;
	public Transform target;
	/// <summary>
	/// Captured in Start; every frame's scale is built from it.
	/// </summary>
	[HideInInspector]	
	public Vector3 startScale;
	
	public float minOffset;
	public float maxOffset;

	public float minTimeBetweenScalations;
	public float maxTimeBetweenScalations;
    public float minScalationTime;
    public float maxScalationTime;

    public float minScalationWait;
    public float maxScalationWait;

    public bool scaleX;
    public bool scaleY;
    public bool scaleZ;

	private bool isScaling;
	private bool isReversingScalation;
	private float currentTime;
	private float scaleDestination;
	private float totalDestinyTime;
	private float destinyTime;
    private float waitingTime;
	private bool enabledScalation = true;
	private float nextTime = -1;
	
	// Use this for initialization
	void Start () {
		level = FindObjectOfType(typeof(Level)) as Level;
		startScale = target.localScale;
	}

	void OnDisable(){
		// With no Level found in Start, disabling leaves the current scale as it is.
		if(level == null) return;
		bool oldValue = enabledScalation;
		DisableScalation();
		enabledScalation = oldValue;
	}
	
	// Update is called once per frame
	void Update () {
		if(level != null){
			if(level.IsPaused || !enabledScalation) return;
		}
		
		// Rebuilt from startScale each frame, so changes never accumulate.
		Vector3 localScale = startScale;
		
		if(isScaling){
			if (!isReversingScalation){
				
				destinyTime += Time.deltaTime;
                // SmoothStep clamps the ratio to 0..1, so the offset eases from 0 up to
                // scaleDestination and stays there once time runs past the end.
                float transFactor = Mathf.SmoothStep(0, scaleDestination, (destinyTime / totalDestinyTime));

                if(scaleX) localScale.x += transFactor; 
                if(scaleY) localScale.y += transFactor;
                if (scaleZ) localScale.z += transFactor;
				
				// The hold: destinyTime keeps growing while the scale is pinned at the full
				// offset; e.g., time 1 and wait 0.5 start the return once destinyTime passes 1.5,
				// resetting it to 1.
				if(destinyTime > totalDestinyTime){
                    if (destinyTime > totalDestinyTime + waitingTime)
                    {
                        isReversingScalation = true;
                        destinyTime = totalDestinyTime;
                    }

                    if(scaleX) localScale.x = startScale.x + scaleDestination;
                    else localScale.x = startScale.x;

                    if (scaleY) localScale.y = startScale.y + scaleDestination;
                    else localScale.y = startScale.y;

                    if (scaleZ) localScale.z = startScale.z + scaleDestination;
                    else localScale.z = startScale.z;
				}
			}else{
				destinyTime -= Time.deltaTime;
                // The return leg runs the same eased curve backward from the full offset to zero.
                float transFactor = Mathf.SmoothStep(0, scaleDestination, (destinyTime / totalDestinyTime));

                if (scaleX) localScale.x += transFactor;
                if (scaleY) localScale.y += transFactor;
                if (scaleZ) localScale.z += transFactor;

                // At the end the scale is exactly startScale and nextTime -1 asks for a new wait.
                if (destinyTime < 0)
                {
                    destinyTime = 0;
                    isScaling = false;
                    isReversingScalation = false;
                    localScale = startScale;
                    nextTime = -1;
                }
			}

            target.localScale = localScale;
			
		}
		
		// Scheduling runs only while idle; nextTime -1 means no wait has been drawn yet.
		if(!enabledScalation || isScaling) return;
		
		if(nextTime == -1){
			nextTime = Random.Range(minTimeBetweenScalations, maxTimeBetweenScalations);
			currentTime = 0;
		}
		currentTime += Time.deltaTime;
		
		if(currentTime>nextTime){
			totalDestinyTime = Random.Range(minScalationTime, maxScalationTime);
			scaleDestination = Random.Range(minOffset, maxOffset);
            waitingTime = Random.Range(minScalationWait, maxScalationWait);
			
			isScaling = true;
			isReversingScalation = false;
			destinyTime = 0;
		}
	}
	
	public void EnableScalation(){
		enabledScalation = true;
	}
	
	public void DisableScalation(){
		enabledScalation = false;
		isScaling = false;
		destinyTime = 0;
		isReversingScalation = false;
		target.localScale = startScale;
		nextTime = -1;
	}
}
