/*
 * Wraps Rewired player 0 as static input queries: axes, buttons, vibration and DualShock 4 light
 * colour and battery. Every public entry point except the Using* properties calls FindPlayer
 * first, which lazily caches the player, the three known controller GUIDs and any attached
 * DualShock 4 extension. Reset drops those caches so the next call rebuilds them. The Using*
 * properties go through IsUsingGamepad, which also calls FindPlayer, then compare the first
 * joystick's hardware GUID.
 */
using System;
using UnityEngine;
using Rewired;
using Rewired.ControllerExtensions;

public static class GameInput {

	private static Player player = null;
	private static DualShock4Extension ds4 = null;
	private static Guid dualshock4Guid;
	private static Guid xbox360Guid;
	private static Guid xboxOneGuid;
	
	/// <summary>
	/// Remembers the last answer of IsUsingGamepad, so a frame where Rewired reports no last active
	/// controller still counts as gamepad use if a joystick was active before.
	/// </summary>
	private static bool usingAControllerBeforeReset = false;

	/// <summary>
	/// The GUIDs and usingAControllerBeforeReset survive a reset; only the player and the DualShock
	/// 4 extension are looked up again.
	/// </summary>
	public static void Reset() {
		player = null;
		ds4 = null;
	}

	private static void FindPlayer() {
		if (player == null) {
			player = ReInput.players.GetPlayer (0);
			dualshock4Guid = new Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f");
			xbox360Guid = new Guid("d74a350e-fe8b-4e9e-bbcd-efff16d34115");
			xboxOneGuid = new Guid("19002688-7406-4f4a-8340-8d25335406c8");
		}
		// While no DualShock 4 has been found, every call rescans all joysticks; if several match,
		// the last one in the list is kept.
		if (ds4 == null) {
			foreach(var joystick in player.controllers.Joysticks)
			{
			    DualShock4Extension extension = joystick.GetExtension<DualShock4Extension>();
			    if(extension != null)
			    {
			        // Yes, a DualShock4 is attached
			        ds4 = extension;        
			    }
			}
		}
	}
	
	public static float GetAxis(string axisName) {
		FindPlayer ();
		return player.GetAxis (axisName);
	}
	
	public static float GetAxisPrev(string axisName) {
		FindPlayer ();
		return player.GetAxisPrev (axisName);
	}
	
	public static void SetDualshockColor(Color c) {
		FindPlayer();
		if (ds4 != null)
		{
		  ds4.SetLightColor(c);
		}
	}
	
	public static bool GetButtonDown(string buttonName) {
		FindPlayer ();
		return player.GetButtonDown (buttonName);
	}
	
	public static bool GetAnyButtonDown() {
		FindPlayer ();
		return player.GetAnyButtonDown();
	}
	
	/// <summary>
	/// Reports 100 when no DualShock 4 extension is cached, so callers see a full battery on other
	/// pads and on keyboard.
	/// </summary>
	public static float BatteryLevel {
		get { FindPlayer ();
			if (ds4 != null)
			{
			  return ds4.batteryLevel;
			}
			return 100f;
		}
	}
	
	public static void SetVibration(float left, float right) {
		FindPlayer();
		
		foreach(var joystick in player.controllers.Joysticks) {
			joystick.SetVibration(left, right);
		};
	}
	
	/// <summary>
	/// Checks the first joystick in the list, which need not be the controller that was last
	/// active.
	/// </summary>
	public static bool UsingDualShock4 {
		get {
			if (IsUsingGamepad) {
				return FirstJoysticGuid == dualshock4Guid;
			}
			return false;
		}
	}
	
	public static bool UsingXbox360Gampead {
		get {
			if (IsUsingGamepad) {
				return FirstJoysticGuid == xbox360Guid;
			}
			return false;
		}
	}
	
	public static bool UsingXboxOneGamepad {
		get {
			if (IsUsingGamepad) {
				return FirstJoysticGuid == xboxOneGuid;
			}
			return false;
		}
	}
	
	public static bool UsingAController {
		get {
			return IsUsingGamepad;
		}
	}
	
	private static bool IsUsingGamepad {
		get {
			FindPlayer ();
			
			Controller c = player.controllers.GetLastActiveController ();
			if (c == null) {
				if (usingAControllerBeforeReset) {
					return true;
				}
				return false;
			}
			if (c.type != ControllerType.Joystick) {
				usingAControllerBeforeReset = false;
				return false;
			}
			
			Joystick joystick = player.controllers.Joysticks[0];
			usingAControllerBeforeReset = true;
			return c.type == ControllerType.Joystick;
		}
	}
	
	/// <summary>
	/// Does not call FindPlayer itself; it relies on IsUsingGamepad having run first, which every
	/// caller here does.
	/// </summary>
	private static Guid FirstJoysticGuid {
		get {
			if (player.controllers.joystickCount > 0) {
				return player.controllers.Joysticks[0].hardwareTypeGuid;
			}
			// Guid.Empty matches none of the three known GUIDs, so with no joystick every Using*
			// check is false.
			return Guid.Empty;
		}
	}
}
