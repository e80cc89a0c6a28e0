/*
 * Tests the GUITexture menu controls. Control builds an inactive control at zero scale, whose
 * pixelInset is then its rectangle on screen. Button adds a click that shows a panel. MouseAt,
 * Click, UsePad and Press move the mouse and the pad one frame at a time. The tests cover the
 * idle, over, active and disabled states, clicks by mouse, key and pad, the menu layout scaled to
 * the screen, pad moves between linked controls, the resolution selector, the checkbox and the
 * slider.
 */
using System;
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;
using State = SELSAVIAGuiControlComponent.ControlState;

// The menus: GUITexture controls under a menu root, driven by the mouse, keys and the pad through EngineLoop.
public class MenuTests : GameTest
{
	public MenuTests()
	{
		// Every test starts at 1024 x 768, which the layout and resolution tests take as their
		// base. GameInput is reset so that a pad from an earlier test does not carry over.
		Screen.SetResolution(1024, 768, false);
		GameInput.Reset();
	}

	// A control as a scene holds it: scale 0 at the screen corner, so that its pixelInset is its rect on screen.
	internal static GameObject Control(Transform parent, float x, float y, params Type[] types)
	{
		// SELSAVIAGuiControlComponent always comes first, then the extra types. The control is 200
		// by 50 pixels from (x, y): a control at (100, 100) covers x 100 to 300 and y 100 to 150,
		// so (150, 120) lies on it.
		GameObject go = Make("control", new[] { typeof(SELSAVIAGuiControlComponent) }.Concat(types).ToArray());
		go.transform.parent = parent;
		go.transform.localScale = Vector3.zero;
		go.guiTexture.pixelInset = new Rect(x, y, 200, 50);
		return go;
	}

	// A button at (x, y) whose click shows the panel.
	internal static GameObject Button(Transform parent, float x, float y, GameObject panel, params Type[] types)
	{
		GameObject go = Control(parent, x, y, new[] { typeof(SELSAVIAGuiButton), typeof(SELSAVIAGuiEnableDisableObjectOnClick) }.Concat(types).ToArray());
		go.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>().activateObjects = new[] { panel };
		// The click's only receiver is the component that shows the panel.
		Receivers(go, go.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>());
		return go;
	}

	internal static void Receivers(GameObject go, params MonoBehaviour[] receivers)
	{
		go.GetComponent<SELSAVIAGuiClickComponent>().OnClickBehaviors = receivers;
	}

	internal static State StateOf(GameObject go) { return go.GetComponent<SELSAVIAGuiControlComponent>().State; }

	internal static GameObject Panel() { return Make("panel"); }

	internal static void MouseAt(float x, float y)
	{
		// One frame lets the controls react to the new position.
		Input.SetMousePosition(new Vector3(x, y, 0));
		Frames(1);
	}

	// Press the left button at (x, y) for a frame, then release it.
	internal static void Click(float x, float y)
	{
		Input.SetMousePosition(new Vector3(x, y, 0));
		// The button is down for one frame, then up for one, which makes a single click at (x, y).
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	// Makes a pad the last used controller.
	internal static void UsePad()
	{
		Joystick pad = new Joystick(Guid.Empty);
		ReInput.players.GetPlayer(0).controllers.AddJoystick(pad);
		ReInput.players.GetPlayer(0).controllers.SetLastActiveController(pad);
	}

	internal static void Press(string action)
	{
		ReInput.players.GetPlayer(0).SetButton(action, true);
		Frames(1);
		ReInput.players.GetPlayer(0).SetButton(action, false);
		Frames(1);
	}

	[Fact]
	public void ControlShowsItsStateAsTheMouseMovesOneFocusedPerMenu()
	{
		Transform menu = new GameObject("menu").transform;
		// a covers y 100 to 150 and b covers y 200 to 250, so the mouse moves from a to b below.
		GameObject a = Control(menu, 100, 100), b = Control(menu, 100, 200);
		SELSAVIAGuiControlComponent ca = a.GetComponent<SELSAVIAGuiControlComponent>();
		ca.onIdleTexture = new Texture();
		ca.onFocusTexture = new Texture();
		ca.onFocusColor = Color.red;
		ca.onFocusSound = new GameObject("sound").AddComponent<AudioSource>();
		a.SetActive(true);
		b.SetActive(true);

		MouseAt(150, 120);
		Assert.Equal(State.over, StateOf(a));
		Assert.Same(ca.onFocusTexture, a.guiTexture.texture);
		Assert.Equal(Color.red, a.guiTexture.color);
		// The focus sound plays once, on entering the over state.
		Assert.Equal(1, ca.onFocusSound.playCount);

		MouseAt(150, 220);
		Assert.Equal(State.idle, StateOf(a));
		Assert.Same(ca.onIdleTexture, a.guiTexture.texture);
		Assert.Equal(State.over, StateOf(b));

		// The pad's highlight on a takes the focus from b, which stays idle while the mouse rests on it.
		ca.SetOverState();
		// Two frames let the pad highlight take over from the mouse hover on b.
		Frames(2);
		Assert.Equal(State.over, StateOf(a));
		Assert.Equal(State.idle, StateOf(b));
	}

	[Fact]
	public void DisabledControlStartsDisabledAndIgnoresTheMouse()
	{
		GameObject panel = Panel();
		GameObject button = Button(null, 100, 100, panel);
		SELSAVIAGuiControlComponent control = button.GetComponent<SELSAVIAGuiControlComponent>();
		// The disabled state is set before activation so that the control starts in it.
		control.initialState = State.disabled;
		control.onDisabledTexture = new Texture();
		button.SetActive(true);

		Click(150, 120);

		Assert.Equal(State.disabled, control.State);
		Assert.Same(control.onDisabledTexture, button.guiTexture.texture);
		// A click on a disabled control must not reach its receivers.
		Assert.False(panel.activeSelf);
	}

	/// <summary>
	/// Each route must run the receivers: a mouse click, the F1 key set in ClickOnKey, Return
	/// allowed by clickOnReturn, or GUI OK on a control highlighted by the pad.
	/// </summary>
	[Theory]
	[InlineData("mouse")]
	[InlineData("F1")]
	[InlineData("Return")]
	[InlineData("GUI OK")]
	public void ClickRunsTheReceivers(string how)
	{
		GameObject panel = Panel();
		GameObject button = Button(null, 100, 100, panel, typeof(CYDGUIClickOnKey), typeof(CYDGUIKeyEnterClick));
		button.GetComponent<CYDGUIClickOnKey>().ClickOnKey = KeyCode.F1;
		button.GetComponent<CYDGUIKeyEnterClick>().clickOnReturn = true;
		button.SetActive(true);
		// One frame lets the components start before any input arrives.
		Frames(1);

		if (how == "mouse") {
			Click(150, 120);
		} else if (how == "GUI OK") {
			button.GetComponent<SELSAVIAGuiControlComponent>().SetOverState();
			Press(how);
		} else {
			// The key routes hover the button first, because a key clicks only the hovered
			// control.
			MouseAt(150, 120);
			// The key's name is parsed into its KeyCode.
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), how), true);
			Frames(1);
		}

		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void KeyClicksOnlyTheHoveredControl()
	{
		GameObject panel = Panel();
		GameObject button = Button(null, 100, 100, panel, typeof(CYDGUIKeyEnterClick));
		button.GetComponent<CYDGUIKeyEnterClick>().clickOnSpace = true;
		button.SetActive(true);

		// Space is allowed, but the mouse is never moved onto the button, so the panel stays
		// hidden.
		Input.SetKey(KeyCode.Space, true);
		Frames(2);

		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void InGameButtonIgnoresClicksWhileTheCameraLooksForThePlayer()
	{
		GameObject world = Make("world", typeof(CubeWorld));
		GameObject cam = Make("camera", typeof(OrbitMouse));
		OrbitMouse orbit = cam.GetComponent<OrbitMouse>();
		orbit.target = world.transform;
		orbit.SubCameras = new Subcamera[0];
		// With a starting vertical rotation, PerformInitialMovement starts a camera move during
		// which IsFindingFace is true.
		orbit.InitialVerticalRotation = 30;
		cam.SetActive(true);
		GameObject panel = Panel();
		GameObject button = Control(null, 100, 100, typeof(SELSAVIAGuiInGameButton), typeof(SELSAVIAGuiEnableDisableObjectOnClick));
		button.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>().activateObjects = new[] { panel };
		Receivers(button, button.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>());
		button.SetActive(true);
		Frames(1);

		orbit.PerformInitialMovement();
		Click(150, 120);
		// A click during that move is ignored; after 60 frames the move is over and the same click
		// shows the panel.
		Assert.False(panel.activeSelf);

		Frames(60);
		Assert.False(orbit.IsFindingFace);
		Click(150, 120);
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void MenuLaysItsControlsOutForTheScreenWhenItOpens()
	{
		GameObject menu = Make("menu", typeof(SELSAVIAGuiMenu));
		// The box is at (100, 100), and its text sits (10, 5) inside it, at (110, 105) on a 1024 x
		// 768 screen.
		GameObject box = Control(menu.transform, 100, 100, typeof(SELSAVIAGuiLabelContainer));
		GameObject text = Make("text", typeof(GUIText));
		text.transform.parent = menu.transform;
		box.GetComponent<SELSAVIAGuiLabelContainer>().controlText = text.guiText;
		box.GetComponent<SELSAVIAGuiLabelContainer>().textPosition = new Vector2(10, 5);
		GameObject button = Control(menu.transform, 100, 400, typeof(SELSAVIAGuiButton));
		GameObject caption = Make("caption", typeof(SELSAVIAGuiLabel));
		caption.transform.parent = menu.transform;
		caption.GetComponent<SELSAVIAGuiLabel>().DesktopFontSize = 20;
		button.GetComponent<SELSAVIAGuiButton>().controlText = caption.guiText;
		// A control with a 0.5 x override is placed at half the screen width, whatever its own x.
		GameObject half = Control(menu.transform, 0, 300);
		half.GetComponent<SELSAVIAGuiControlComponent>().PixelInsetPercentajeOverride = new Rect(0.5f, 0, 0, 0);
		// SetActiveRecursively also activates the controls and texts under the menu.
		menu.SetActiveRecursively(true);
		Frames(1);
		Assert.Equal(new Vector2(110, 105), text.guiText.pixelOffset);

		// The menu is closed and reopened at the new resolution with no frame between, so the
		// layout is redone as it opens. At twice the size every rectangle, offset and font size
		// doubles, and the half control lands at x 1024.
		menu.SetActive(false);
		Screen.SetResolution(2048, 1536, false);
		menu.SetActive(true);

		Assert.Equal(new Rect(200, 200, 400, 100), box.guiTexture.pixelInset);
		Assert.Equal(new Vector2(220, 210), text.guiText.pixelOffset);
		Assert.Equal(new Rect(1024, 600, 400, 100), half.guiTexture.pixelInset);
		// The button's caption sits at the button's own corner, (100, 400) doubled.
		Assert.Equal(new Vector2(200, 800), caption.guiText.pixelOffset);
		Assert.Equal(40, caption.guiText.fontSize);
	}

	[Fact]
	public void PadMovesTheHighlightPastDisabledControls()
	{
		UsePad();
		GameObject menu = Make("menu");
		SELSAVIAGuiControlComponent[] c = new SELSAVIAGuiControlComponent[3];
		for (int i = 0; i < 3; i++)
			c[i] = Control(menu.transform, 100, 500 - 100 * i).GetComponent<SELSAVIAGuiControlComponent>();
		c[1].initialState = State.disabled;
		// (the navigator's object comes after the controls, so that they have started when it highlights one)
		GameObject navigator = Make("navigator", typeof(SELSAVIAGuiMenuKeyNavitagor));
		navigator.transform.parent = menu.transform;
		SELSAVIAGuiMenuKeyNavitagor nav = navigator.GetComponent<SELSAVIAGuiMenuKeyNavitagor>();
		nav.defaultControl = c[0];
		nav.menuOptions = new[] {
			new KeyNavigation { SelectedControl = c[0], downControl = c[1] },
			new KeyNavigation { SelectedControl = c[1], upControl = c[0], downControl = c[2] },
			new KeyNavigation { SelectedControl = c[2], upControl = c[1] },
		};
		menu.SetActiveRecursively(true);
		Frames(1);
		// With a pad in use, defaultControl takes the highlight on start.
		Assert.Equal(State.over, c[0].State);

		// Down from c[0] passes over the disabled c[1] to c[2].
		Press("GUI DOWN");
		Assert.Equal(new[] { State.idle, State.disabled, State.over }, c.Select(x => x.State));

		// c[2] has no down link, so the highlight stays on it. Up then passes back over c[1] to
		// c[0].
		Press("GUI DOWN");
		Assert.Same(c[2], nav.CurrentControl);
		Press("GUI UP");
		Assert.Equal(new[] { State.over, State.disabled, State.idle }, c.Select(x => x.State));

		// A link that wraps round, with the others disabled: the walk comes back and the highlight stays.
		nav.menuOptions[0].upControl = c[2];
		c[2].SetDisabledState();
		Press("GUI UP");
		Assert.Equal(new[] { State.over, State.disabled, State.disabled }, c.Select(x => x.State));
	}

	[Fact]
	public void PadMovesOnFromTheEntryTheMouseHighlighted()
	{
		// With the mouse last active, the navigator does not highlight a control on start; the
		// mouse over c[0] (y 500 to 550) does.
		ReInput.players.GetPlayer(0).controllers.SetLastActiveController(new Mouse());
		GameObject menu = Make("menu");
		SELSAVIAGuiControlComponent[] c = new SELSAVIAGuiControlComponent[2];
		for (int i = 0; i < 2; i++)
			c[i] = Control(menu.transform, 100, 500 - 100 * i).GetComponent<SELSAVIAGuiControlComponent>();
		GameObject navigator = Make("navigator", typeof(SELSAVIAGuiMenuKeyNavitagor));
		navigator.transform.parent = menu.transform;
		navigator.GetComponent<SELSAVIAGuiMenuKeyNavitagor>().menuOptions = new[] {
			new KeyNavigation { SelectedControl = c[0], downControl = c[1] },
			new KeyNavigation { SelectedControl = c[1], upControl = c[0] },
		};
		menu.SetActiveRecursively(true);
		MouseAt(150, 520);
		Assert.Equal(State.over, c[0].State);

		UsePad();
		Press("GUI DOWN");
		// After the switch to the pad, down moves on from the control the mouse highlighted.
		Assert.Equal(new[] { State.idle, State.over }, c.Select(x => x.State));
	}

	[Fact]
	public void PadStepsTheHighlightedSelectorAndStopsAtTheEnd()
	{
		UsePad();
		GameObject label = Make("label", typeof(SELSAVIAGuiResolutionSelector));
		GameObject previous = Control(null, 0, 600, typeof(SELSAVIAGuiClickComponent));
		GameObject next = Control(null, 400, 600, typeof(SELSAVIAGuiClickComponent));
		GameObject selector = Control(null, 200, 600, typeof(ScreenResolutionSelectorLabelKeys));
		ScreenResolutionSelectorLabelKeys keys = selector.GetComponent<ScreenResolutionSelectorLabelKeys>();
		keys.label = label.GetComponent<SELSAVIAGuiResolutionSelector>();
		keys.previousButton = previous.GetComponent<SELSAVIAGuiClickComponent>();
		keys.nextButton = next.GetComponent<SELSAVIAGuiClickComponent>();
		foreach (GameObject go in new[] { label, previous, next, selector })
			go.SetActive(true);
		Frames(1);
		// The label starts at the current resolution.
		Assert.Equal("1024 x 768", label.guiText.text);

		selector.GetComponent<SELSAVIAGuiControlComponent>().SetOverState();
		// While GUI RIGHT is held, the next button shows the active state and the label steps one
		// resolution on.
		ReInput.players.GetPlayer(0).SetButton("GUI RIGHT", true);
		Frames(1);
		Assert.Equal(State.active, StateOf(next));
		Assert.Equal("1280 x 720", label.guiText.text);

		// The release frame lets the next press count as a new one.
		ReInput.players.GetPlayer(0).SetButton("GUI RIGHT", false);
		Frames(1);
		// LEFT from 1920 x 1080 gives 1280 x 720, so these two are neighbours. That means the
		// second of these two RIGHT presses found no further entry.
		Press("GUI RIGHT");
		Press("GUI RIGHT");
		Assert.Equal("1920 x 1080", label.guiText.text);
		Press("GUI LEFT");
		Assert.Equal("1280 x 720", label.guiText.text);
	}

	[Fact]
	public void ClickShowsAPanelHidesTheMenuAndDisablesTheButton()
	{
		GameObject panel = Panel(), item = Control(panel.transform, 300, 300), menu = new GameObject("main menu");
		GameObject button = Button(null, 100, 100, panel, typeof(SELSAVIAGuiSetControlStateOnClick));
		button.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>().disableObjects = new[] { menu };
		button.GetComponent<SELSAVIAGuiSetControlStateOnClick>().targetState = State.disabled;
		// (an empty slot between the receivers is passed over)
		Receivers(button, button.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>(), null, button.GetComponent<SELSAVIAGuiSetControlStateOnClick>());
		button.SetActive(true);

		Click(150, 120);

		// The item inside the panel becomes active in the hierarchy once the panel is shown.
		Assert.True(item.activeInHierarchy);
		Assert.False(menu.activeSelf);
		Assert.Equal(State.disabled, StateOf(button));
	}

	[Fact]
	public void ClickTogglesACheckboxAndItsLook()
	{
		GameObject box = Control(null, 100, 100, typeof(SELSAVIAGuiCheckbox), typeof(SelsaviaGuiToggleCheckboxOnClick));
		SELSAVIAGuiCheckbox check = box.GetComponent<SELSAVIAGuiCheckbox>();
		check.checkBox = new GameObject("tick").AddComponent<GUITexture>();
		check.textControl = new GameObject("text").AddComponent<GUIText>();
		check.checkedTexture = new Texture();
		check.checkedActiveTexture = new Texture();
		Receivers(box, box.GetComponent<SelsaviaGuiToggleCheckboxOnClick>());
		box.SetActive(true);

		Click(150, 120);
		// While the mouse is still on it, the checked box shows the checked-active texture; once
		// the mouse leaves, it shows the plain checked texture.
		Assert.True(check.isChecked);
		Assert.Same(check.checkedActiveTexture, check.checkBox.texture);

		MouseAt(0, 0);
		Frames(1);
		Assert.Same(check.checkedTexture, check.checkBox.texture);
		Click(150, 120);
		Assert.False(check.isChecked);
	}

	// A slider bar at (x, y), 200 pixels wide, with its thumb (left inactive, for the fields to be set).
	internal static SELSAVIAGuiSlider Bar(float x, float y, params Type[] types)
	{
		SELSAVIAGuiSlider slider = Control(null, x, y, new[] { typeof(SELSAVIAGuiSlider) }.Concat(types).ToArray()).GetComponent<SELSAVIAGuiSlider>();
		slider.thumbControl = Control(null, 0, 0).GetComponent<SELSAVIAGuiControlComponent>();
		slider.thumbControl.guiTexture.pixelInset = new Rect(0, 0, 20, 20);
		slider.thumbControl.gameObject.SetActive(true);
		// The bar runs from x to x + 200 horizontally, and the thumb is 20 pixels wide.
		slider.orientation = SELSAVIAGuiSlider.Orientation.Horizontal;
		return slider;
	}

	// A slider from 1 to 3 in steps of 0.5, whose change shows the panel.
	static SELSAVIAGuiSlider Slider(GameObject panel, params Type[] types)
	{
		SELSAVIAGuiSlider slider = Bar(100, 100, new[] { typeof(SELSAVIAGuiEnableDisableObjectOnClick) }.Concat(types).ToArray());
		slider.minValue = 1;
		slider.maxValue = 3;
		slider.currentValue = 1;
		// The slider runs from 1 to 3 over the 200-pixel bar, in five steps: 1, 1.5, 2, 2.5 and 3.
		slider.valueStep = 0.5f;
		slider.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>().activateObjects = new[] { panel };
		Receivers(slider.gameObject, slider.GetComponent<SELSAVIAGuiEnableDisableObjectOnClick>());
		slider.gameObject.SetActive(true);
		return slider;
	}

	[Fact]
	public void SliderDraggedWithTheMouseSnapsPlacesItsThumbAndClicks()
	{
		GameObject panel = Panel();
		SELSAVIAGuiSlider slider = Slider(panel);

		// x 230 is 0.65 of the way along the bar, a value of 2.3, which snaps to the nearest step,
		// 2.5. A value of 2.5 lies at x 250, and the thumb's inset starts half its 20-pixel width
		// before that, at 240.
		Click(230, 110);

		Assert.Equal(2.5f, slider.currentValue, 4);
		Assert.Equal(State.active, StateOf(slider.gameObject));
		Assert.Equal(240f, slider.thumbControl.guiTexture.pixelInset.x, 3);
		Assert.True(panel.activeSelf);
	}

	/// <summary>
	/// 100 is at the start, giving 1. 160 gives 1.6, which snaps to 1.5. 299 gives 2.99, which
	/// snaps to 3.
	/// </summary>
	[Theory]
	[InlineData(100, 1f)]
	[InlineData(160, 1.5f)]
	[InlineData(299, 3f)]
	public void SliderValueSnapsToItsStepWithinItsBounds(float mouseX, float value)
	{
		SELSAVIAGuiSlider slider = Slider(Panel());

		Click(mouseX, 110);

		Assert.Equal(value, slider.currentValue, 4);
	}

	[Fact]
	public void PadNudgesTheHighlightedSliderUpToItsMaximum()
	{
		UsePad();
		GameObject panel = Panel();
		SELSAVIAGuiSlider slider = Slider(panel, typeof(SELSAVIAGuiEditSliderValueOnArrows));
		slider.currentValue = 2.5f;
		// A nudge of 1 from 2.5 would pass the maximum, so the value stops at 3. The change still
		// runs the receivers and shows the panel.
		slider.GetComponent<SELSAVIAGuiEditSliderValueOnArrows>().sliderValueStep = 1;
		Frames(1);
		slider.GetComponent<SELSAVIAGuiControlComponent>().SetOverState();

		Press("GUI Right");

		Assert.Equal(3f, slider.currentValue);
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void PadStepsTheSliderKeepsItHighlightedAndMovesOnFromIt()
	{
		UsePad();
		SELSAVIAGuiSlider slider = Slider(Panel(), typeof(SELSAVIAGuiEditSliderValueOnArrows));
		slider.GetComponent<SELSAVIAGuiEditSliderValueOnArrows>().sliderValueStep = 0.5f;
		SELSAVIAGuiControlComponent bar = slider.GetComponent<SELSAVIAGuiControlComponent>();
		SELSAVIAGuiControlComponent below = Control(null, 100, 0).GetComponent<SELSAVIAGuiControlComponent>();
		GameObject navigator = Make("navigator", typeof(SELSAVIAGuiMenuKeyNavitagor));
		// The navigator's default control is the bar, so the pad highlights it on start.
		navigator.GetComponent<SELSAVIAGuiMenuKeyNavitagor>().defaultControl = bar;
		navigator.GetComponent<SELSAVIAGuiMenuKeyNavitagor>().menuOptions = new[] {
			new KeyNavigation { SelectedControl = bar, downControl = below },
			new KeyNavigation { SelectedControl = below, upControl = bar },
		};
		below.gameObject.SetActive(true);
		navigator.SetActive(true);
		Frames(1);

		// Two nudges of 0.5 take the value from 1 to 2, and the bar keeps its highlight; down then
		// moves it to the control below.
		Press("GUI Right");
		Press("GUI Right");
		Assert.Equal(2f, slider.currentValue);
		Assert.Equal(State.over, bar.State);
		Press("GUI DOWN");
		Assert.Equal(new[] { State.idle, State.over }, new[] { bar.State, below.State });
	}
}
