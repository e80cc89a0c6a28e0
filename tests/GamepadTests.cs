/*
 * Drives player 0 of Rewired through fake controllers and checks what the game reads from them and
 * sends back. Connect attaches a pad by its type identifier, makes it the last active controller
 * and resets GameInput. The tests then step frames and inspect button reads, motor values and the
 * DualShock light colour. Scene builds a minimal level whose notification plays on start, so
 * rumble, lights and pausing can be checked against the settings object. The icon, cursor and GUI
 * helper tests build inactive objects, wire their fields, switch them on and compare what they
 * show after a frame.
 */
using System;
using System.Linq;
using Rewired;
using Rewired.ControllerExtensions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Player input through Rewired (GameInput), gamepad notifications, button icons, the software cursor and the GUI helpers.
public class GamepadTests : GameTest
{
	/// <summary>
	/// Joystick type identifiers for the two pad kinds; Connect gives only the first a
	/// DualShock4Extension, so only that pad has a light colour.
	/// </summary>
	const string DualShock4 = "cd9718bf-a87a-44bc-8716-60a0def28a9f", Xbox360 = "d74a350e-fe8b-4e9e-bbcd-efff16d34115";

	readonly Player player;

	/// <summary>
	/// Each test starts with GameInput reset and the mouse as last active controller, so no pad
	/// counts as in use until Connect runs.
	/// </summary>
	public GamepadTests()
	{
		GameInput.Reset();
		player = ReInput.players.GetPlayer(0);
		player.controllers.SetLastActiveController(new Mouse());
	}

	// Reads, in a frame, what menus and the level read from GameInput.
	class Probe : MonoBehaviour
	{
		/// <summary>
		/// The flags are OR-ed, so a read that was true in any frame stays true for the asserts.
		/// </summary>
		public bool pause, any;

		void Update()
		{
			pause |= GameInput.GetButtonDown("Pause");
			any |= GameInput.GetAnyButtonDown();
		}
	}

	// A pad of that type, connected to player 0 and used last.
	Joystick Connect(string guid)
	{
		Joystick pad = new Joystick(new Guid(guid), guid == DualShock4 ? new DualShock4Extension() : null);
		player.controllers.AddJoystick(pad);
		player.controllers.SetLastActiveController(pad);
		// GameInput is reset after the pad is attached and made active, in the same order the
		// constructor uses.
		GameInput.Reset();
		return pad;
	}

	// Full rumble on the left motor and half on the right for one second, with a red light.
	static GamepadNotification Notification()
	{
		GamepadNotification n = ScriptableObject.CreateInstance<GamepadNotification>();
		// Flat curves hold the left motor at 1 and the right at 0.5 from 0 to 1 s, which is what
		// the notification test expects after its first frame.
		n.leftRumbleValue = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
		n.rightRumbleValue = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 0.5f));
		n.dualshockColor = new Gradient();
		n.dualshockColor.colorKeys = new[] { new GradientColorKey(Color.red, 0f), new GradientColorKey(Color.red, 1f) };
		return n;
	}

	// The scene of a level with its pad notification and default light colour, and the settings.
	static Level Scene(bool rumble, bool lights)
	{
		SELSAVIAGameProperties.Instance.gamepadRumble = rumble;
		SELSAVIAGameProperties.Instance.gamepadDualshockLights = lights;
		GameObject world = Make("world", typeof(CubeWorld)), camera = Make("camera", typeof(OrbitMouse));
		OrbitMouse orbit = camera.GetComponent<OrbitMouse>();
		orbit.target = world.transform;
		orbit.SubCameras = new Subcamera[0];
		// The camera is disabled so that it does not move while frames run.
		orbit.enabled = false;
		Level level = Make("level", typeof(Level)).GetComponent<Level>();
		// One shared placeholder transform fills all four references the level needs.
		level.blackTexture = level.InGameInterface = level.PauseMenu = level.PauseBackground = new GameObject("ui").transform;
		SetDualshockDefaultColor color = Make("color", typeof(SetDualshockDefaultColor)).GetComponent<SetDualshockDefaultColor>();
		color.DualshockDefaultColor = Color.blue;
		PlayGamepadNotification play = Make("hit", typeof(PlayGamepadNotification)).GetComponent<PlayGamepadNotification>();
		play.notification = Notification();
		play.playOnStart = true;
		// Switching the objects on only after every field is set lets Awake and Start see the
		// finished setup, including playOnStart.
		foreach (Component c in new Component[] { orbit, level, color, play })
			c.gameObject.SetActive(true);
		return level;
	}

	[Theory]
	[InlineData(DualShock4, true)]
	[InlineData(Xbox360, false)]
	public void GameInputReadsPlayerZeroAndDrivesItsPad(string guid, bool dualShock4)
	{
		Joystick pad = Connect(guid);
		Probe probe = Make("probe", typeof(Probe)).GetComponent<Probe>();
		probe.gameObject.SetActive(true);
		player.SetButton("Pause", true);
		player.SetAxis("Left Stick Horizontal", 0.5f);
		Frames(1);
		// Vibration and colour are set after the frame and are expected directly on the pad used
		// last.
		GameInput.SetVibration(0.25f, 0.75f);
		GameInput.SetDualshockColor(Color.green);

		Assert.True(probe.pause && probe.any);
		Assert.Equal(0.5f, GameInput.GetAxis("Left Stick Horizontal"));
		Assert.True(GameInput.UsingAController);
		Assert.Equal(dualShock4, GameInput.UsingDualShock4);
		Assert.Equal(new[] { 0.25f, 0.75f }, new[] { pad.vibrationLeftMotor, pad.vibrationRightMotor });
		// The Xbox pad has no extension, so the expected colour is null there, while the DualShock
		// shows green.
		Assert.Equal(dualShock4 ? Color.green : (Color?)null, pad.GetExtension<DualShock4Extension>()?.lightColor);
	}

	[Fact]
	public void ANotificationRumblesAndLightsThePadOnceThenTheDefaultLightComesBack()
	{
		DualShock4Extension light = Connect(DualShock4).GetExtension<DualShock4Extension>();
		Joystick pad = player.controllers.Joysticks[0];
		Scene(true, true);
		Frames(1);

		// One frame in, the notification plays at its curve values with a red light.
		Assert.Equal(new[] { 1f, 0.5f }, new[] { pad.vibrationLeftMotor, pad.vibrationRightMotor });
		Assert.Equal(Color.red, light.lightColor);
		// 31 more frames take it past the one-second curve: the motors stop and the light returns
		// to the blue default set by SetDualshockDefaultColor.
		Frames(31);
		Assert.Equal(new[] { 0f, 0f }, new[] { pad.vibrationLeftMotor, pad.vibrationRightMotor });
		Assert.Equal(Color.blue, light.lightColor);

		// A looping one is quiet for its offset after each pass, then plays again.
		GamepadNotification loop = Notification();
		(loop.loop, loop.loopOffset) = (true, 1f);
		// PlayNotification starts the rumble at once, before any frame runs.
		GamepadNotificationPlayer.Player.PlayNotification(loop);
		Assert.Equal(1f, pad.vibrationLeftMotor);
		Frames(31);
		// After one pass the loop is quiet and the default colour shows during its one-second
		// offset.
		Assert.Equal(new[] { 0f, 0f }, new[] { pad.vibrationLeftMotor, pad.vibrationRightMotor });
		Assert.Equal(Color.blue, light.lightColor);
		// 30 frames complete that second, after which it rumbles again.
		Frames(30);
		Assert.Equal(1f, pad.vibrationLeftMotor);
		// Both notifications went through a single player object.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GamepadNotificationPlayer>());
		UnityEngine.Object.Destroy(GamepadNotificationPlayer.Player.gameObject);
		Frames(1);
		// Destroying the player stops the rumble and leaves the default light.
		Assert.Equal(0f, pad.vibrationLeftMotor);
		Assert.Equal(Color.blue, light.lightColor);
	}

	/// <summary>
	/// Cases: paused with both settings on gives no rumble but a red light; rumble off gives no
	/// rumble and a red light; lights off gives full left rumble and the default colour.
	/// </summary>
	[Theory]
	[InlineData(true, true, true, 0f)]
	[InlineData(false, false, true, 0f)]
	[InlineData(false, true, false, 1f)]
	public void ThePadStaysQuietWhilePausedOrSwitchedOff(bool paused, bool rumble, bool lights, float left)
	{
		Joystick pad = Connect(DualShock4);
		Level level = Scene(rumble, lights);
		Frames(1);
		if (paused)
			level.Pause();
		Frames(2);

		// Both settings are switched back on before the asserts, so a failing assert cannot leave
		// them off for later tests.
		SELSAVIAGameProperties.Instance.gamepadRumble = SELSAVIAGameProperties.Instance.gamepadDualshockLights = true;
		Assert.Equal(left, pad.vibrationLeftMotor);
		Assert.Equal(lights ? Color.red : default(Color), pad.GetExtension<DualShock4Extension>().lightColor);
	}

	[Fact]
	public void ButtonIconsFollowTheDeviceInUse()
	{
		Texture[] textures = { new Texture(), new Texture() };
		Material[] materials = { new Material(), new Material(), new Material() };
		Sprite[] sprites = { new Sprite(), new Sprite(), new Sprite() };
		// One object carries all three icon kinds, and each writes to its own component: the
		// GUITexture texture, the MeshRenderer material and the UI Image sprite.
		GameObject go = Make("icon", typeof(GUITexture), typeof(GamepadButtonIcon), typeof(MeshRenderer), typeof(MaterialGamepadButtonIcon), typeof(Image), typeof(SpriteGamepadButtonIcon));
		GamepadButtonIcon icon = go.GetComponent<GamepadButtonIcon>();
		MaterialGamepadButtonIcon material = go.GetComponent<MaterialGamepadButtonIcon>();
		SpriteGamepadButtonIcon sprite = go.GetComponent<SpriteGamepadButtonIcon>();
		(icon.XBoxTexture, icon.Ps4Texture) = (textures[0], textures[1]);
		(material.mouseSprite, material.XBoxTexture, material.Ps4Texture, material.mesh) = (materials[2], materials[0], materials[1], go.GetComponent<MeshRenderer>());
		(sprite.mouseSprite, sprite.XBoxTexture, sprite.Ps4Texture, sprite.texture) = (sprites[2], sprites[0], sprites[1], go.GetComponent<Image>());
		go.SetActive(true);
		// Index 0 is the Xbox set, 1 the PS4 set and 2 the mouse set; the GUITexture icon has no
		// mouse texture, so null is expected there.
		Action<int> shows = i => {
			Frames(1);
			Assert.Same(i < 2 ? textures[i] : null, go.GetComponent<GUITexture>().texture);
			Assert.Same(materials[i], go.GetComponent<MeshRenderer>().material);
			Assert.Same(sprites[i], go.GetComponent<Image>().sprite);
		};

		shows(2);
		Joystick xbox = Connect(Xbox360);
		shows(0);
		// With no last active controller, the icons keep the Xbox look.
		player.controllers.SetLastActiveController(null);
		shows(0);
		// A keyboard shows the mouse set.
		player.controllers.SetLastActiveController(new Keyboard());
		shows(2);
		// The Xbox pad is removed first, so only the DualShock remains.
		player.controllers.RemoveJoystick(xbox);
		Connect(DualShock4);
		shows(1);
	}

	[Fact]
	public void TheSoftwareCursorFollowsTheMouseHidesOnAPadButtonAndComesBackWhenTheMouseMoves()
	{
		GameObject cursor = Make("cursor", typeof(GUITexture), typeof(MouseControl), typeof(MainMenuCursor));
		GUITexture texture = cursor.GetComponent<GUITexture>();
		texture.pixelInset = new Rect(0f, 0f, 32f, 32f);
		(cursor.GetComponent<MouseControl>().HotX, cursor.GetComponent<MouseControl>().HotY) = (2f, 4f);
		GameObject canvas = Make("canvas", typeof(RectTransform), typeof(RawImage), typeof(CanvasMouseControl));
		RawImage image = canvas.GetComponent<RawImage>();
		(canvas.GetComponent<CanvasMouseControl>().image, canvas.GetComponent<CanvasMouseControl>().cursorZ) = (image, 1f);
		cursor.SetActive(true);
		canvas.SetActive(true);
		Screen.showCursor = true;
		Input.SetMousePosition(new Vector3(100f, 700f, 0f));
		Frames(1);

		// The hot spot (2, 4) shifts the 32×32 rect: x is 100 − 2 = 98, and y is 700 minus the
		// screen height, minus the 32 px height, plus 4.
		Assert.Equal(new Rect(98f, 700f - Screen.height - 32f + 4f, 32f, 32f), texture.pixelInset);
		// The canvas cursor sits at the mouse position, with z taken from cursorZ.
		Assert.Equal(new Vector3(100f, 700f, 1f), canvas.transform.position);
		// A pad button hides both cursors, and they stay hidden the next frame because the mouse
		// has not moved.
		player.SetButton("GUI OK", true);
		Frames(1);
		Assert.False(texture.enabled || image.enabled);
		Frames(1);
		Assert.False(texture.enabled || image.enabled);
		// Moving the mouse 20 px brings both back, and the system cursor is switched off again
		// even though it was turned on just before.
		Input.SetMousePosition(new Vector3(120f, 700f, 0f));
		Screen.showCursor = true;
		Frames(1);
		Assert.True(texture.enabled && image.enabled);
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void TheHelperPulsesItsTextureFromTheOriginalSizeAndStartsOver()
	{
		GUITexture original = Make("button", typeof(GUITexture)).GetComponent<GUITexture>();
		original.pixelInset = new Rect(10f, 20f, 40f, 30f);
		InterfaceHelperAnimator helper = Make("helper", typeof(GUITexture), typeof(InterfaceHelperAnimator)).GetComponent<InterfaceHelperAnimator>();
		(helper.OriginalTexture, helper.alignment) = (original, InterfaceHelperAnimator.Alignment.right);
		GUITexture pulse = helper.GetComponent<GUITexture>();
		helper.gameObject.SetActive(true);

		// A single frame lasting one second.
		Frames(1, 1f);
		// After 1 s the rect is three times 40×30 and right-aligned, so its right edge stays at 10
		// + 40 = 50, or −70 + 120; alpha is 0.125.
		Assert.Equal(new Rect(-70f, 0f, 120f, 90f), pulse.pixelInset);
		Assert.Equal(0.125f, pulse.color.a);
		Frames(1, 1.5f);
		// After 3 s in total it is only twice the original size, with its right edge still at 50,
		// so the pulse has started over.
		Frames(1, 0.5f);
		Assert.Equal(new Rect(-30f, 0f, 80f, 60f), pulse.pixelInset);
	}

	[Fact]
	public void SelectTargetTurnsTheToggleOn()
	{
		GameObject go = Make("hologram", typeof(Toggle), typeof(SelectToggle));
		go.GetComponent<SelectToggle>().target = go.GetComponent<Toggle>();
		go.SetActive(true);

		// Called directly, with no frame run after it.
		go.GetComponent<SelectToggle>().SelectTarget();

		Assert.True(go.GetComponent<Toggle>().isOn);
	}
}
