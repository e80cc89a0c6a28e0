/*
 * Tests the loading scene between levels. Build makes a LevelLoad with its text, canvas, wormhole
 * and two cameras, and an FSM whose states stand for waiting, showing the text and fading out.
 * Screen runs through one loading screen into the level left, then builds the one under test, so
 * that it knows where the player came from. With no text the screen saves and loads the next
 * level; after a level with text it waits on a select from the mouse or pad.
 */
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// The loading screen between levels: it saves, then shows the text of the level left or loads the next one.
public class LoadingTests : GameTest
{
	/// <summary>
	/// The FSM of the most recent Build, which the tests read for its active state.
	/// </summary>
	PlayMakerFSM fsm;
	/// <summary>
	/// The level that was loaded when the FSM entered "Fade out". It shows whether the fade ran
	/// before the next level replaced the loading scene.
	/// </summary>
	string fadedIn;

	// The loading scene's objects, with an FSM that waits, shows the text or fades out.
	LevelLoad Build()
	{
		GameObject go = Make("Loading", typeof(LevelLoad), typeof(PlayMakerFSM));
		LevelLoad load = go.GetComponent<LevelLoad>();
		load.loadingText = new GameObject("Text").AddComponent<TextMesh>();
		load.canvas = new GameObject("Canvas").AddComponent<Canvas>();
		load.wormhole = new GameObject("Wormhole");
		load.TextCamera = new GameObject("Text camera").AddComponent<Camera>();
		load.LoadCamera = new GameObject("Load camera").AddComponent<Camera>();
		fsm = load.fsm = go.GetComponent<PlayMakerFSM>();
		Fsm f = fsm.Fsm;
		f.AddState("Wait");
		f.AddState("Text");
		// On entering "Fade out" this action records the level then loaded.
		f.AddState("Fade out", new LevelTests.Call(() => fadedIn = Application.loadedLevelName));
		f.AddGlobalTransition("INITLEVEL", "Text");
		f.AddGlobalTransition("SELECT", "Fade out");
		f.AddGlobalTransition("DEACTIVATE", "Fade out");
		go.SetActive(true);
		return load;
	}

	// The loading screen on the way from the level `left` to `next` (an earlier screen led into `left`).
	LevelLoad Screen(string left, string next)
	{
		// The first screen leads into `left` and runs for a frame, so the second screen finds
		// `left` as the level just finished.
		LevelManager.LoadLevel(left);
		Build();
		Frames(1);
		LevelManager.LoadLevel(next);
		// The save file is deleted so the test can see the screen write it again.
		File.Delete(Path.Combine(dataFolder, "savedata_x.dat"));
		return Build();
	}

	[Fact]
	public void WithNoTextItSavesThenLoadsTheNextLevelFadingOutJustBefore()
	{
		LevelLoad load = Screen("2-1", "1-1");
		// Time is stopped here so the test can check that the screen restores it to 1.
		Time.timeScale = 0;

		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(File.Exists(Path.Combine(dataFolder, "savedata_x.dat")));
		Assert.False(load.canvas.gameObject.activeSelf || load.TextCamera.gameObject.activeSelf);
		Assert.True(load.LoadCamera.gameObject.activeSelf);
		Assert.Equal(LevelManager.LOADINGLEVEL, Application.loadedLevelName);
		Frames(10);
		Assert.Equal("1-1", Application.loadedLevelName);
		// The fade ran while the loading level was still loaded, that is, before "1-1" replaced
		// it.
		Assert.Equal(LevelManager.LOADINGLEVEL, fadedIn);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AfterALevelWithTextItShowsTheTextAndWaitsForSelectByMouseOrPad(bool pad)
	{
		// English is set so the shown text matches the English string below.
		SELSAVIA_Localization.Instance.SetGameLanguage(SystemLanguage.English);
		LevelLoad load = Screen("1-1", "1-2");

		Frames(1);
		Assert.Equal("Level 1-1 complete\nPress to continue", load.loadingText.text);
		Assert.False(load.loadingText.gameObject.activeSelf || load.wormhole.activeSelf || load.LoadCamera.gameObject.activeSelf);
		Assert.True(load.canvas.gameObject.activeSelf && load.TextCamera.gameObject.activeSelf);
		Assert.Equal("Text", fsm.Fsm.ActiveStateName);
		if (pad) {
			// On the pad path a joystick becomes the last active controller before GUI OK is
			// pressed; on the mouse path only the Input button is set.
			Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
			Rewired.Joystick joystick = new Rewired.Joystick(System.Guid.Empty);
			player.controllers.AddJoystick(joystick);
			player.controllers.SetLastActiveController(joystick);
			player.SetButton("GUI OK", true);
		} else {
			Input.SetButton("Select Destination / Rotate Camera", true);
		}
		Frames(1);
		Assert.Equal("Fade out", fsm.Fsm.ActiveStateName);
		Frames(10);
		Assert.Equal(LevelManager.LOADINGLEVEL, Application.loadedLevelName);
	}
}
