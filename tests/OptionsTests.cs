/*
 * Checks the options screens by building each screen's labels, sliders and buttons, clicking them
 * at screen positions, and then reading the live settings and the saved PlayerPrefs. Settings are
 * kept in statics that outlive a test, so the constructor and Dispose both reset them and the
 * screen is fixed at 1024 x 768 windowed. Each button's receiver is left inactive until its fields
 * are wired, then everything is activated with On. Changes shown by the labels only reach the game
 * and PlayerPrefs when the matching apply or save button is clicked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

// The options screens: sound, graphics, game and gamepad settings, shown, changed through the GUI, applied and saved.
public class OptionsTests : GameTest, IDisposable
{
	public OptionsTests()
	{
		// Fixed so the starting resolution label and the layout scaling checked later are known.
		Screen.SetResolution(1024, 768, false);
		GameInput.Reset();
		Defaults();
	}

	void IDisposable.Dispose()
	{
		// Defaults runs before the base Dispose, so the next test starts with the reset settings.
		Defaults();
		Dispose();
	}

	// The settings live in statics of the game that outlive a scene: back to the defaults, in English.
	static void Defaults()
	{
		// Clearing PlayerPrefs before LoadUserPreferences makes the loaded properties fall back to
		// their defaults.
		PlayerPrefs.DeleteAll();
		SELSAVIAGameProperties.LoadUserPreferences();
		SELSAVIA_Localization.Instance.SetGameLanguage(SystemLanguage.English);
		SELSAVIAAudio.Instance.MasterChannelVolume = 1;
		foreach (SELSAVIAAudioChannel c in SELSAVIAAudio.Instance.Channels)
			c.currentValue = c.defaultValue;
	}

	// A text of the options table: 0 Yes, 1 No, 2-7 the quality levels, 8-11 the puzzle speeds.
	static CYDGUITextComponent Text(int id)
	{
		CYDGUITextComponent text = new GameObject("text").AddComponent<CYDGUITextComponent>();
		text.translationFile = "OPTIONS";
		text.TextID = id;
		return text;
	}

	static YesNoToggleLabel YesNo()
	{
		YesNoToggleLabel label = new GameObject("yes/no").AddComponent<GUIText>().gameObject.AddComponent<YesNoToggleLabel>();
		label.YesText = Text(0);
		label.NoText = Text(1);
		return label;
	}

	// A button at (x, y), 200 x 50, that runs its receiver T (left inactive, for the fields to be set).
	static T Button<T>(float x, float y) where T : MonoBehaviour
	{
		GameObject go = Control(null, x, y, typeof(SELSAVIAGuiButton), typeof(T));
		// The receiver is wired as the button's click target so a click runs it.
		Receivers(go, go.GetComponent<T>());
		return go.GetComponent<T>();
	}

	static T Label<T>() where T : Component { return Make(typeof(T).Name, typeof(T)).GetComponent<T>(); }

	static void On(params Component[] components)
	{
		foreach (Component c in components)
			c.gameObject.SetActive(true);
	}

	[Fact]
	public void VolumeSlidersChangeTheSoundLiveSaveKeepsItAndRestoreRevertsIt()
	{
		AudioSource music = Make("music", typeof(AudioSource), typeof(SELSAVIAAudioVolumeControl)).GetComponent<AudioSource>();
		music.volume = 0.8f;
		music.GetComponent<SELSAVIAAudioVolumeControl>().Racks = new[] { new SELSAVIAAudioVolumeRack { source = music, audioChannel = "Music" } };
		SELSAVIAGuiSliderSoundMasterVolume master = Bar(0, 100, typeof(SELSAVIAGuiSliderSoundMasterVolume)).GetComponent<SELSAVIAGuiSliderSoundMasterVolume>();
		SELSAVIAGuiSliderSoundChannelVolume channel = Bar(0, 200, typeof(SELSAVIAGuiSliderSoundChannelVolume)).GetComponent<SELSAVIAGuiSliderSoundChannelVolume>();
		channel.SoundChannelName = "Music";
		SELSAVIASaveSoundSettingsOnClick save = Button<SELSAVIASaveSoundSettingsOnClick>(500, 100);
		save.masterVolumeSlider = master;
		save.channelVolumes = new[] { channel };
		SELSAVIAGuiRestoreSoundSettingsOnClick restore = Button<SELSAVIAGuiRestoreSoundSettingsOnClick>(500, 200);
		restore.masterVolumeSlider = master;
		restore.channelVolumeSliders = new[] { channel };
		On(music, master, channel, save, restore);

		// A click halfway along the master bar sets master to 0.5, so the music goes from 0.8 to
		// 0.8 × 0.5 = 0.4.
		Click(100, 110);
		Assert.Equal(0.4f, music.volume, 4);
		Click(600, 120);
		// Save stores the master value and also the channel, still at 1.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SELSAVIAAudio_Master"));

		// A quarter of the way along the channel bar gives 0.25, so the music is 0.8 × 0.5 × 0.25
		// = 0.1.
		Click(50, 210);
		Assert.Equal(0.1f, music.volume, 4);
		// Restore sets the channel back to its saved 1, so the music returns to 0.8 × 0.5 = 0.4.
		Click(600, 220);
		Assert.Equal(1f, channel.GetComponent<SELSAVIAGuiSlider>().currentValue);
		Assert.Equal(0.4f, music.volume, 4);
		Assert.Equal(1f, PlayerPrefs.GetFloat("SELSAVIAAudio_Channel_Music"));
	}

	// The graphics options: quality up, next resolution, full screen and apply buttons in a column at x 500.
	static SELSAVIAGuiApplyGraphicSettingsOnClick Graphics()
	{
		SELSAVIAGuiGraphicQualitySelectorLabel quality = Label<SELSAVIAGuiGraphicQualitySelectorLabel>();
		// Text ids 2 to 7 give the six quality names, lowest first.
		quality.QualityTexts = Enumerable.Range(2, 6).Select(Text).ToArray();
		SELSAVIAGuiResolutionSelector resolution = Label<SELSAVIAGuiResolutionSelector>();
		SELSAVIAGuiFullScreenToggle full = Label<SELSAVIAGuiFullScreenToggle>();
		full.label = YesNo();
		SELSAVIAGuiGraphicQualitySelectorButton up = Button<SELSAVIAGuiGraphicQualitySelectorButton>(500, 100);
		up.increaseQuality = true;
		up.graphicQualityLabel = quality;
		SELSAVIAGuiResolutionSelectorButton next = Button<SELSAVIAGuiResolutionSelectorButton>(500, 200);
		next.selectNextResolution = true;
		next.resolutionLabel = resolution;
		SELSAVIAGuiYesNoToggleButton toggle = Button<SELSAVIAGuiYesNoToggleButton>(500, 300);
		// The toggle button flips the full screen label's own yes/no label, which apply then
		// reads.
		toggle.label = full.label;
		SELSAVIAGuiApplyGraphicSettingsOnClick apply = Button<SELSAVIAGuiApplyGraphicSettingsOnClick>(500, 400);
		apply.qualitySelector = quality;
		apply.resolutionSelector = resolution;
		apply.fullScreenSelector = full.label;
		On(quality, resolution, full, up, next, toggle, apply);
		// One frame lets the labels show their starting values.
		Frames(1);
		return apply;
	}

	[Fact]
	public void GraphicsOptionsAreSteppedThenAppliedSavedAndTheGuiLaidOutAgain()
	{
		// A 200 x 50 control used to see that the GUI is laid out again for the new screen size.
		GameObject control = Control(null, 100, 100);
		control.SetActive(true);
		SELSAVIAGuiApplyGraphicSettingsOnClick apply = Graphics();
		Assert.Equal("Good", apply.qualitySelector.guiText.text);
		Assert.Equal("1024 x 768", apply.resolutionSelector.guiText.text);
		Assert.Equal("No", apply.fullScreenSelector.guiText.text);

		Click(600, 120);
		Click(600, 220);
		Click(600, 320);
		Assert.Equal("Beautiful", apply.qualitySelector.guiText.text);
		Assert.Equal("1280 x 720", apply.resolutionSelector.guiText.text);
		Assert.Equal("Yes", apply.fullScreenSelector.guiText.text);
		// Stepping the labels changes nothing on screen until apply is clicked.
		Assert.Equal(768, Screen.height);

		Click(600, 420);
		// One step up from Good is level 4, and the next resolution is 1280 x 720.
		Assert.Equal(new[] { 1280, 720, 4 }, new[] { Screen.width, Screen.height, QualitySettings.GetQualityLevel() });
		Assert.True(Screen.fullScreen);
		Assert.Equal(new[] { 1280, 720, 1, 4 }, new[] { "screenResolutionWidth", "screenResolutionHeight", "isFullScreen", "graphicQuality" }
			.Select(k => PlayerPrefs.GetInt("GameProperties1_" + k)));
		// The control's height is rescaled to the new screen height: 50 × 720 / 768 = 46.875.
		Assert.Equal(46.875f, control.guiTexture.pixelInset.height);
	}

	[Fact]
	public void ApplyWithNothingChangedLeavesTheSettingsAlone()
	{
		Graphics();

		Click(600, 420);

		// No graphicQuality key means apply saved nothing when no value differed.
		Assert.False(PlayerPrefs.HasKey("GameProperties1_graphicQuality"));
		Assert.Equal(768, Screen.height);
	}

	[Theory]
	[InlineData(-4, "Fastest")]
	[InlineData(4, "Fantastic")]
	public void QualityStepsStopAtTheEnds(int steps, string shown)
	{
		SELSAVIAGuiGraphicQualitySelectorLabel quality = Graphics().qualitySelector;

		// The start is Good, level 3; four steps down pass level 0 and four up pass level 5, so
		// both ends must hold.
		for (int i = 0; i < Math.Abs(steps); i++)
			if (steps > 0)
				quality.IncreaseQuality();
			else
				quality.DecreaseQuality();

		Assert.Equal(shown, quality.guiText.text);
	}

	[Fact]
	public void GameOptionsAreAppliedAndSavedBySave()
	{
		GameObject title = Make("title", typeof(SELSAVIAGuiLabel));
		// The title has no TextID set; it shows Yes and shows when a new language takes effect.
		title.GetComponent<CYDGUITextComponent>().translationFile = "OPTIONS";
		SELSAVIAGuiLanguageSelectorLabel language = Label<SELSAVIAGuiLanguageSelectorLabel>();
		SELSAVIAGuiPuzzleSpeedSelectorLabel speed = Label<SELSAVIAGuiPuzzleSpeedSelectorLabel>();
		speed.normalText = Text(8);
		speed.slowText = Text(9);
		speed.verySlowText = Text(10);
		speed.superSlowText = Text(11);
		SELSAVIAGuiLangSelectorButton nextLanguage = Button<SELSAVIAGuiLangSelectorButton>(500, 100);
		nextLanguage.selectNextLanguage = true;
		nextLanguage.languageLabel = language;
		SELSAVIAGuiPuzzleSpeedSelectorButton slower = Button<SELSAVIAGuiPuzzleSpeedSelectorButton>(500, 200);
		slower.selectNextSpeed = true;
		slower.speedLabel = speed;
		// The sensitivity bar starts at 1; a click at its left end is expected to give 0.1.
		SELSAVIAGuiSlider sensitivity = Bar(0, 300, typeof(SELSAVIAGuiMouseSensitivitySlider));
		sensitivity.valueStep = 0.1f;
		SELSAVIAGuiCheckbox invert = Control(null, 0, 400, typeof(SELSAVIAGuiCheckbox), typeof(SelsaviaGuiToggleCheckboxOnClick), typeof(SELSAVIAGuiInvertCameraY)).GetComponent<SELSAVIAGuiCheckbox>();
		invert.checkBox = new GameObject("tick").AddComponent<GUITexture>();
		invert.textControl = new GameObject("text").AddComponent<GUIText>();
		// The checkbox runs its own toggle receiver on click.
		Receivers(invert.gameObject, invert.GetComponent<SelsaviaGuiToggleCheckboxOnClick>());
		SaveGameOptionsOnClick save = Button<SaveGameOptionsOnClick>(500, 500);
		save.languageSelector = language;
		save.mouseSensitivitySlider = sensitivity;
		save.invertCameraYToggle = invert;
		save.puzzleSpeedLabel = speed;
		On(title.transform, language, speed, nextLanguage, slower, sensitivity, invert, save);
		Frames(1);
		// One frame after activation, the labels show the stored values: English and Normal.
		Assert.Equal(new[] { "Yes", "English", "Normal" }, new[] { title.guiText.text, language.guiText.text, speed.guiText.text });
		Assert.Equal(1f, sensitivity.currentValue);

		Click(600, 120);
		Click(600, 220);
		Click(0, 310);
		Click(100, 410);
		// Choosing Español on the label leaves the title in English until the options are saved.
		Assert.Equal(new[] { "Yes", "Español", "Slow" }, new[] { title.guiText.text, language.guiText.text, speed.guiText.text });
		Assert.Equal(0.1f, sensitivity.currentValue);
		Assert.True(invert.isChecked);

		// Save applies the language, so the title now reads Sí, and writes each value to
		// PlayerPrefs.
		Click(600, 520);
		Assert.Equal(SystemLanguage.Spanish, SELSAVIA_Localization.Instance.GetGameLanguage());
		Assert.Equal("Spanish", PlayerPrefs.GetString("Language1"));
		Assert.Equal("Sí", title.guiText.text);
		Assert.Equal(0.1f, SELSAVIAGameProperties.Instance.mouseSensitivity);
		Assert.True(SELSAVIAGameProperties.Instance.invertCameraY);
		Assert.Equal(PuzzleConfig.PuzzleGameSpeed.slow, PuzzleConfig.PuzzleSpeed);
		// Slow is stored as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("GameProperties1_gameSpeed"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("GameProperties1_mouseSensitivity"));
	}

	[Fact]
	public void GamepadOptionsShowTheStoredValuesAndSaveTheToggledOnes()
	{
		SELSAVIAGuiApplyGamepadSettingsOnClick apply = Button<SELSAVIAGuiApplyGamepadSettingsOnClick>(500, 400);
		apply.rumbleSelector = YesNo();
		apply.dualshockLightSelector = YesNo();
		apply.invertCameraY = YesNo();
		SELSAVIAGuiYesNoToggleButton toggle = Button<SELSAVIAGuiYesNoToggleButton>(500, 300);
		toggle.label = apply.rumbleSelector;
		On(apply, toggle);
		// With PlayerPrefs cleared, rumble starts as Yes.
		Assert.Equal("Yes", apply.rumbleSelector.guiText.text);

		Click(600, 320);
		Assert.Equal("No", apply.rumbleSelector.guiText.text);
		// Apply saves the toggled rumble while dualshock lights, left at Yes, stay true.
		Click(600, 420);

		Assert.False(SELSAVIAGameProperties.Instance.gamepadRumble);
		Assert.True(SELSAVIAGameProperties.Instance.gamepadDualshockLights);
		// The default of 1 passed here would be returned if no key existed, so 0 shows rumble was
		// written.
		Assert.Equal(0, PlayerPrefs.GetInt("GameProperties1_gamepadRumble", 1));
		// A new rumble label, made after the save, reads the stored No.
		SELSAVIAGuiGamepadRumbleToggle shown = Label<SELSAVIAGuiGamepadRumbleToggle>();
		shown.label = YesNo();
		shown.gameObject.SetActive(true);
		Assert.Equal("No", shown.label.guiText.text);
	}
}
