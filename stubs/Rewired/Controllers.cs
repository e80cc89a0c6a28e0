// Stand-in for Rewired's controller classes (not the real product): a Joystick that the host makes with its
// hardware type GUID and optional extension (e.g. a DualShock4Extension) and connects to a player with
// player.controllers.AddJoystick; it records the vibration set on it, and the DualShock 4 extension records
// its light colour, for a test to read.
using System;
using UnityEngine;

namespace Rewired
{
	public enum ControllerType
	{
		Keyboard = 0,
		Mouse = 1,
		Joystick = 2,
	}

	public abstract class Controller
	{
		public abstract class Extension
		{
			/// <summary>The controller the extension belongs to.</summary>
			public Controller controller { get; internal set; }
		}

		readonly ControllerType controllerType;
		readonly Extension extension;

		protected Controller(ControllerType type, string name, Extension extension) {
			controllerType = type;
			this.name = name;
			this.extension = extension;
			if (extension != null) extension.controller = this;
		}

		public ControllerType type { get { return controllerType; } }

		public string name { get; private set; }

		/// <summary>The controller's extension if it is a T, else null.</summary>
		public T GetExtension<T>() where T : Extension {
			return extension as T;
		}
	}

	public abstract class ControllerWithAxes : Controller
	{
		protected ControllerWithAxes(ControllerType type, string name, Extension extension) : base(type, name, extension) {
		}
	}

	/// <summary>Stand-in-only construction: new Keyboard() to mark the keyboard as the last active controller.</summary>
	public sealed class Keyboard : Controller
	{
		public Keyboard() : base(ControllerType.Keyboard, "Keyboard", null) {
		}
	}

	/// <summary>Stand-in-only construction: new Mouse() to mark the mouse as the last active controller.</summary>
	public sealed class Mouse : ControllerWithAxes
	{
		public Mouse() : base(ControllerType.Mouse, "Mouse", null) {
		}
	}

	public sealed class Joystick : ControllerWithAxes
	{
		/// <summary>Stand-in-only: a joystick of the given hardware type, with an optional extension.</summary>
		public Joystick(Guid hardwareTypeGuid, Extension extension = null, string name = "Joystick")
			: base(ControllerType.Joystick, name, extension) {
			this.hardwareTypeGuid = hardwareTypeGuid;
		}

		public Guid hardwareTypeGuid { get; private set; }

		/// <summary>Stand-in-only: the last values given to SetVibration.</summary>
		public float vibrationLeftMotor { get; private set; }
		public float vibrationRightMotor { get; private set; }

		public void SetVibration(float leftMotorValue, float rightMotorValue) {
			vibrationLeftMotor = leftMotorValue;
			vibrationRightMotor = rightMotorValue;
		}
	}
}

namespace Rewired.ControllerExtensions
{
	public sealed class DualShock4Extension : Controller.Extension
	{
		/// <summary>0..1; stand-in-only setter for the host (full by default).</summary>
		public float batteryLevel { get; set; } = 1f;

		/// <summary>Stand-in-only: the last colour given to SetLightColor (none: black, alpha 0).</summary>
		public Color lightColor { get; private set; }

		public void SetLightColor(Color color) {
			lightColor = color;
		}
	}
}
