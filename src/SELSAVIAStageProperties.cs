/*
 * Tracks stage time with two clocks: a real clock, and a scaled clock whose speed can move
 * gradually toward a target. Setting TimeSpeed either changes the speed at once, when
 * timeChangeSpeed is 0, or starts a linear ramp that Update advances each frame and clamps at the
 * target. The component also holds a start time of day and looks up the localized stage name from
 * a translation file loaded at Start.
 */
using UnityEngine;
using System;

[AddComponentMenu("SELSAVIA Game Tools/Level/StageProperties")]
public class SELSAVIAStageProperties : MonoBehaviour {

	private float targetTimeStep;
	private float realTimeValue = 0;
	private float timeValue = 0;
	
	private float timeSpeed = 1;
	private float targetTimeSpeed = 1;
	public int startSecond = 0;
	public int startHour = 0;
	public int startMinute = 0;
	private DateTime startTime;
	public string stageNameTranslationFile = string.Empty;
	public int stageNameID;
	public float timeChangeSpeed = 0;
	
	
	public void Awake(){
		// Runs in Awake so GetStartTime and the start fields are valid before any Start method
		// reads them.
		SetStartTime(startHour,startMinute,startSecond);
	}
	
	// Use this for initialization
	void Start () {
		SELSAVIA_Localization.Instance.LoadTranslationFile(stageNameTranslationFile);

	}
	
	// Update is called once per frame
	void Update () 
	{
		realTimeValue += Time.deltaTime;
		// The scaled clock uses the speed from before this frame's ramp step.
		timeValue += Time.deltaTime * timeSpeed;
		
		if (targetTimeSpeed != timeSpeed)
		{
			timeSpeed += targetTimeStep * Time.deltaTime;

			// The sign of the step decides which clamp applies, so the speed never passes the
			// target in either direction.
			if (targetTimeStep < 0 && timeSpeed <= targetTimeSpeed)
			{
				targetTimeStep = 0;
				timeSpeed = targetTimeSpeed;
			}
			
			if (targetTimeStep > 0 && timeSpeed >= targetTimeSpeed)
			{
				targetTimeStep = 0;
				timeSpeed = targetTimeSpeed;
			}
		}
	}
	
	public float TimeSpeed 
	{
		get {return timeSpeed;}
		set 
		{
			targetTimeSpeed = value;
			if (timeChangeSpeed == 0)
			{
				timeSpeed = value;
				targetTimeStep = 0;
			}
			else
			{
				// The step is the speed change per real second. Example: going from 1 to 3 with
				// timeChangeSpeed 2 gives a step of 1, so the target is reached after about two
				// seconds.
				targetTimeStep = (targetTimeSpeed-timeSpeed)/timeChangeSpeed;
			}
		}
	}
	
	public float RealTimeValue 
	{
		get {return realTimeValue;}
	}
	
	public float TimeValue
	{
		get {return timeValue;}
	}
	
	public TimeSpan TimeSpan
	{
		get{
			// Milliseconds are truncated; for example, 2.7456 seconds becomes 2745 ms.
			return new TimeSpan(0, 0, 0, 0, (int)(timeValue * 1000));
		}
	}
	
	
	public string StageName{
		get{return SELSAVIA_Localization.Instance.GetString(stageNameTranslationFile,stageNameID);}
	}

	
	/// <summary>
	/// Resets both clocks but leaves the speed and any ramp in progress unchanged.
	/// </summary>
	public void ResetTime(){
		realTimeValue = 0;
		timeValue = 0;
	}
	
	public void SetStartTime(int hour, int minute, int second)
	{
		// The fixed date only carries the time of day. An hour, minute or second out of range
		// makes the DateTime constructor throw, so the public start fields only ever receive valid
		// values.
		startTime = new DateTime(2000,1,1,hour,minute,second);	
		startHour = startTime.Hour;
		startMinute = startTime.Minute;
		startSecond = startTime.Second;
	}
	
	public DateTime GetStartTime()
	{
		return startTime;	
	}


}
