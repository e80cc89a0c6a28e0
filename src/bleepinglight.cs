/*
 * Blinks a light between offLightColor and onColor on a fixed cycle after an initial delay,
 * switching its lens flare off and on with it. Disabling the component restores the color and
 * flare state saved in Start while keeping the enable flag.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Animators/Bleeping Light")]
public class bleepinglight : MonoBehaviour {
	public Light targetLight;
	
	public Color onColor;
	public Color offLightColor;
	
	public float bleepDuration;
	public float bleepInterval;
		
	public float initialBleepOffset;
	
	private float currentTime;
	
	private Level level;
	
	private LensFlare flare;
	private bool initialFlareEnabled;
	
	private Color initialLightColor;
	
	private bool enableBleep = true;
	
	// Use this for initialization
	void Start () {
		level = FindObjectOfType(typeof(Level)) as Level;
		
		flare = targetLight.GetComponent(typeof(LensFlare)) as LensFlare;
		
		currentTime = 0;
		
		if(flare != null)
			initialFlareEnabled = flare.enabled;
		
		initialLightColor = targetLight.color;
	}

	void OnDisable(){
		bool oldValue = enableBleep;
		DisableBleeping();
		enableBleep = oldValue;
	}
	
	// Update is called once per frame
	void Update () {
		if(level != null){
			if(level.IsPaused) return;
		}
		if(!enableBleep) return;
		
		currentTime += Time.deltaTime;
		
		float adjustedTime = currentTime - initialBleepOffset;
		// Before initialBleepOffset seconds pass, the light keeps whatever color it had.
		if(adjustedTime < 0) return;
		
		
		// Each cycle lasts bleepDuration plus bleepInterval seconds and starts dark; e.g.,
		// duration 0.2 and interval 1 mean off from 0 to 1 and on from 1 to 1.2.
		if(adjustedTime % (bleepDuration + bleepInterval) < bleepInterval){
			targetLight.color = offLightColor;
			if(flare != null)
				flare.enabled = false;
		}else{
			targetLight.color = onColor;
			if(flare != null)
				flare.enabled = true;
		}
		
	}
	
	void EnableBleeping(){
		enableBleep = true;
	}
	
	void DisableBleeping(){
		enableBleep = false;
		currentTime = 0;
		// The timer is reset even when no light is assigned.
		if(targetLight == null) return;
		targetLight.color = initialLightColor;
		if(flare != null)
			flare.enabled = initialFlareEnabled;
		
	}
}
