/*
 * Checks how SELSAVIAInput picks a named-key profile and reads inputs through it. NewRun sets the
 * platform and the joystick list, then calls OnApplicationQuit on the current instance. The tests
 * rely on the next Instance being built fresh under those conditions. The axis test changes
 * sensitivities on the shared properties object. The editor test drives the template and package
 * methods directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Named-key profiles: SELSAVIAInput with the Inputs data.
public class InputTests : GameTest
{
	// A new run on that platform, with or without a joystick connected.
	static SELSAVIAInput NewRun(RuntimePlatform platform, bool joystick)
	{
		Application.platform = platform;
		if (joystick)
			Input.SetJoystickNames("Pad");
		SELSAVIAInput.Instance.OnApplicationQuit();
		return SELSAVIAInput.Instance;
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer, false, KeyCode.Escape)]
	[InlineData(RuntimePlatform.OSXPlayer, true, KeyCode.JoystickButton7)]
	public void EscapeInTheProfileClosesTheMenu(RuntimePlatform platform, bool joystick, KeyCode key)
	{
		NewRun(platform, joystick);
		GameObject menu = Make("options", typeof(GuiMenuEscape)), previous = new GameObject("main");
		menu.GetComponent<GuiMenuEscape>().PreviousMenu = previous;
		previous.SetActive(false);
		menu.SetActive(true);
		Frames(1);

		// The key is Escape on Windows with no pad, or joystick button 7 on macOS with a pad.
		Input.SetKey(key, true);
		Frames(1);

		// The menu closes and the previous one opens.
		Assert.False(menu.activeSelf);
		Assert.True(previous.activeSelf);
	}

	/// <summary>
	/// A saved profile is kept only when it fits the platform and the joystick state. A keyboard
	/// profile survives a connected pad, but a joypad profile with no pad, a Mac profile on Windows
	/// or an unknown name falls back to the default. Linux gets the PC keyboard profile even with a
	/// pad.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer, false, null, "PC Keyboard")]
	[InlineData(RuntimePlatform.WindowsEditor, true, null, "PC Joypad")]
	[InlineData(RuntimePlatform.OSXPlayer, false, null, "Mac Keyboard")]
	[InlineData(RuntimePlatform.OSXEditor, true, null, "Mac Joypad")]
	[InlineData(RuntimePlatform.LinuxPlayer, true, null, "PC Keyboard")]
	[InlineData(RuntimePlatform.WindowsPlayer, true, "PC Keyboard", "PC Keyboard")]
	[InlineData(RuntimePlatform.WindowsPlayer, false, "PC Joypad", "PC Keyboard")]
	[InlineData(RuntimePlatform.WindowsPlayer, false, "Mac Keyboard", "PC Keyboard")]
	[InlineData(RuntimePlatform.OSXPlayer, false, "None", "Mac Keyboard")]
	public void TheProfileIsTheSavedOneIfItFitsElseThePlatformsDefault(RuntimePlatform platform, bool joystick, string saved, string expected)
	{
		if (saved != null)
			PlayerPrefs.SetString("InputProfile", saved);

		Assert.Equal(expected, NewRun(platform, joystick).Profile.profileID);
	}

	/// <summary>
	/// Mouse X of 0.5 × sensitivity 2 gives CameraX 1, and CameraY the same value inverted to -1.
	/// With a pad, a stick of 0.4 × 0.25 gives 0.1 on X, while Y still reads -1. Escape and Zoom
	/// read 0.
	/// </summary>
	[Theory]
	[InlineData(false, "CameraX", 0f, 1f)]
	[InlineData(false, "CameraY", 0f, -1f)]
	[InlineData(true, "CameraX", 0.4f, 0.1f)]
	[InlineData(true, "CameraY", 0f, -1f)]
	[InlineData(false, "Escape", 0f, 0f)]
	[InlineData(false, "Zoom", 0f, 0f)]
	public void NamedAxesScaleBySensitivityThenInvert(bool joystick, string axis, float stick, float expected)
	{
		SELSAVIAInput input = NewRun(RuntimePlatform.WindowsPlayer, joystick);
		SELSAVIAGameProperties properties = SELSAVIAGameProperties.Instance;
		float mouse = properties.mouseSensitivity, look = properties.lookStickHorizontalSensitivity;
		properties.mouseSensitivity = 2f;
		properties.lookStickHorizontalSensitivity = 0.25f;
		Input.SetAxis("Joystick Look X", stick);
		Input.SetAxis("Mouse X", 0.5f);
		Input.SetAxis("Mouse Y", 0.5f);

		float value = input.GetAxis(axis);
		// The settings are restored before the assert, so a failure leaves the shared values
		// unchanged.
		properties.mouseSensitivity = mouse;
		properties.lookStickHorizontalSensitivity = look;

		Assert.Equal(expected, value, 5);
	}

	// The editor adds and removes inputs in the template and profiles in the package.
	[Fact]
	public void TheEditorCallsKeepProfilesInTemplateOrder()
	{
		SELSAVIAInputPackage package = ScriptableObject.CreateInstance<SELSAVIAInputPackage>();
		package.template = new SELSAVIAInputTemplate();
		package.profiles = new SELSAVIAInputProfile[0];
		// Jump is added twice, yet a single RemoveInput later none is left.
		foreach (string name in new[] { "Jump", "Escape", "Jump" })
			package.template.AddInput(name);
		package.AddProfile(package.template);
		package.AddProfile(package.template);
		package.template.RemoveInput("Jump");
		package.template.AddInput("Look");
		// The second profile added is found as "profile 2" and is rebuilt from the changed
		// template.
		SELSAVIAInputProfile profile = package.GetProfile("profile 2");
		profile.BuildFromTemplate(package.template);
		package.RemoveProfile(package.profiles[0]);

		Assert.Equal(new[] { "Escape", "Look" }, package.template.InputNames);
		Assert.Equal(new[] { "Escape", "Look" }, profile.inputs.Select(i => i.InputID));
		// Removing the first profile leaves only profile 2.
		Assert.Equal(new[] { "profile 2" }, package.ProfileNames);
		Assert.Null(package.GetProfile("profile 1"));
	}
}
