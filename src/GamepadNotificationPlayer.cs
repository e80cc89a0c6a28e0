/*
 * Plays one GamepadNotification at a time as rumble and DualShock light colour through GameInput.
 * PlayNotification starts a notification, Update advances its time and ends or loops it, and
 * PullNotification samples the curves and sends the results to the pad. Each output is gated by
 * the game's rumble and light settings. A single instance is reached through Player, and OnDestroy
 * returns the pad to rest.
 */
using UnityEngine;
using Rewired;
using Rewired.ControllerExtensions;

public class GamepadNotificationPlayer : MonoBehaviour {
	private Color currentColor = Dualshock4Info.defaultLightColor;
	private GamepadNotification currentNotification;
	private float notificationTime;
	private float notificationLength;

	private float currentLeftRumble = 0;
	private float currentRightRumble = 0;
	private Level level;

	private static GamepadNotificationPlayer instance = null;
	
	/// <summary>
	/// Lazily finds or creates the single instance. When the cached instance is missing, on first
	/// access or after OnDestroy cleared it, GameInput is reset first so controllers are looked up
	/// again.
	/// </summary>
	public static GamepadNotificationPlayer Player {
		get {
			if (instance == null) {
				GameInput.Reset();
				instance = FindObjectOfType<GamepadNotificationPlayer>();
				if (instance == null) {
					GameObject g = new GameObject("GAMEPAD NOTIFICATION PLAYER");
					instance = g.AddComponent<GamepadNotificationPlayer>();
				}
			}
			return instance;
		}
	}


	// Use this for initialization
	void Start () {
		level = FindObjectOfType<Level>();
	}
	
	// Update is called once per frame
	void Update () {
		// While paused, the pad is silenced every frame and notificationTime does not advance, so
		// the notification resumes where it stopped.
		if (level != null && level.IsPaused) {
			GameInput.SetVibration(0, 0);
			return;
		}
		if (currentNotification == null) {
			return;
		}
		
		notificationTime += Time.deltaTime;
		// A looping notification stays quiet for loopOffset seconds past its length before
		// restarting at 0. For example, with a length of 1 s and a loopOffset of 0.5 s it plays
		// during 0–1 s, is silent during 1–1.5 s, then restarts.
		if (notificationTime > notificationLength) {
			if (currentNotification.loop) {
				currentLeftRumble = 0;
				currentRightRumble = 0;
				currentColor = Dualshock4Info.defaultLightColor;
				if (notificationTime > notificationLength + currentNotification.loopOffset) {
					notificationTime = 0;
				}
			}
			else {
				notificationTime = 0;
				currentNotification = null;
				currentLeftRumble = 0;
				currentRightRumble = 0;
				currentColor = Dualshock4Info.defaultLightColor;
			}
		}
		PullNotification();
	}
	
	public void SetDualshockDefaultColor(Color color){ 
		Dualshock4Info.defaultLightColor = color;
		PullNotification();
	}
		
	public void PlayNotification(GamepadNotification notification) {
		currentNotification = notification;
		notificationTime = 0;
		// The length is the time of the last key of the left rumble curve, even when rumble is not
		// used, so that curve needs at least one key.
		notificationLength = notification.leftRumbleValue.keys[notification.leftRumbleValue.keys.Length - 1].time;
		PullNotification();
	}
	
	private void PullNotification() {
		if (SELSAVIAGameProperties.Instance.gamepadDualshockLights) {
			// Past the notification's length (a looping one's quiet gap) the curves are not read.
			if (currentNotification != null && currentNotification.useDualshockColor && notificationTime <= notificationLength) {
				// The colour gradient is sampled by a 0–1 ratio of elapsed time, while the rumble
				// curves below are sampled in seconds.
				float ratio = notificationTime / notificationLength;
				currentColor = currentNotification.dualshockColor.Evaluate(ratio);
				if (currentNotification.blendWithDefaultColor)
				{
					// The gradient colour's alpha sets how far it covers the default colour: 0
					// keeps the default and 1 uses the gradient colour as sampled.
					currentColor = Color.Lerp(Dualshock4Info.defaultLightColor, currentColor, currentColor.a);
				}
			}
			else {
				currentColor = Dualshock4Info.defaultLightColor;
			}
			GameInput.SetDualshockColor(currentColor);
		}
		if (SELSAVIAGameProperties.Instance.gamepadRumble) {
			if (currentNotification != null && currentNotification.useRumble && notificationTime <= notificationLength) {
				currentLeftRumble = currentNotification.leftRumbleValue.Evaluate(notificationTime);
				currentRightRumble = currentLeftRumble;
				if (!currentNotification.useLeftCurveAsRight) {
					currentRightRumble = currentNotification.rightRumbleValue.Evaluate(notificationTime);
				}
			}
			// Vibration is sent every time; without an active rumble curve it repeats the last
			// stored values, which Update zeroes when a notification ends.
			GameInput.SetVibration(currentLeftRumble, currentRightRumble);
		}
	}
	
	/// <summary>
	/// Clearing instance lets the next Player access create a fresh one.
	/// </summary>
	void OnDestroy() {
		if (SELSAVIAGameProperties.Instance.gamepadRumble) {
			GameInput.SetVibration(0, 0);
		}
		if (SELSAVIAGameProperties.Instance.gamepadDualshockLights) {
			GameInput.SetDualshockColor(Dualshock4Info.defaultLightColor);
		}
		instance = null;
	}
}
