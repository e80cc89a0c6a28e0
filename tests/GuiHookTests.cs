/*
 * Builds two linked worlds and an orbit camera, then checks the GUI click hooks, PlayMaker actions
 * and the intro against them. Worlds puts World 2 twenty units along x and aims the camera at
 * World 1. Facing compares the camera with the pose it takes at rest on a given world. The menu
 * tests wire PlayMaker machines by hand with states and transitions, then read the active state
 * after a click or a frame.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// GUI and animation hooks: planet hops, menu clicks, the intro, the Sleep action, the camera's opening sweep.
public class GuiHookTests : GameTest
{
	OrbitMouse orbit;
	CubeWorld first, second;

	// Two worlds side by side, linked as next and previous, and the orbit camera on the first.
	void Worlds(bool intro = false)
	{
		GameObject a = Make("World 1", typeof(CubeWorld)), b = Make("World 2", typeof(CubeWorld));
		b.transform.position = new Vector3(20, 0, 0);
		first = a.GetComponent<CubeWorld>();
		second = b.GetComponent<CubeWorld>();
		// Facing assumes this distance of 13.
		first.CameraDistance = second.CameraDistance = 13;
		first.NextWorld = second;
		second.PreviousWorld = first;
		GameObject cam = Make("Camera", typeof(OrbitMouse));
		orbit = cam.GetComponent<OrbitMouse>();
		orbit.target = a.transform;
		orbit.SubCameras = new Subcamera[0];
		orbit.InitialVerticalRotation = 30;
		// With the intro on, the camera starts yawed 90 degrees and 10 units farther out.
		orbit.enableIntroMovement = intro;
		orbit.introMoveHorizontalRotation = 90;
		orbit.introMoveExtraDistance = 10;
		foreach (GameObject go in new[] { a, b, cam })
			go.SetActive(true);
	}

	bool Facing(CubeWorld world)
	{
		// At rest the camera sits 13 units behind the world, pitched by the
		// InitialVerticalRotation of 30.
		return LevelTests.Near(world.transform.position + Quaternion.Euler(30, 0, 0) * new Vector3(0, 0, -13), orbit.transform.position);
	}

	/// <summary>
	/// The button is held for one frame and then released, so it counts as a single press.
	/// </summary>
	static void PadButton(string action)
	{
		Rewired.ReInput.players.GetPlayer(0).SetButton(action, true);
		Frames(1);
		Rewired.ReInput.players.GetPlayer(0).SetButton(action, false);
	}

	[Fact]
	public void PlanetButtonsMoveTheCameraByClickOrPadButNotWhileItMoves()
	{
		Worlds();
		GuiMoveBetweenWorldsOnClick next = LevelTests.Button<GuiMoveBetweenWorldsOnClick>(null);
		GuiMoveBetweenWorldsOnClick previous = LevelTests.Button<GuiMoveBetweenWorldsOnClick>(null);
		previous.targetPlanet = GuiMoveBetweenWorldsOnClick.TargetPlanet.PreviousPlanet;
		previous.transform.position = new Vector3(0.1f, 0.1f, 0);
		previous.GetComponent<SELSAVIAGuiControlComponent>().onActiveSound = previous.gameObject.AddComponent<AudioSource>();
		Frames(1);

		LevelTests.Click(next);
		// This press comes right after the click, while the camera is still moving, and the test
		// expects it to be ignored: after 60 frames the camera faces World 2.
		PadButton("Previous Planet");
		Frames(60);
		Assert.True(Facing(second));
		PadButton("Previous Planet");
		Frames(60);
		Assert.True(Facing(first));
		// The sound plays once, for the second press; the ignored press made none.
		Assert.Equal(1, previous.audio.playCount);
	}

	[Fact]
	public void MenuClicksHideTheCreditsButtonsAndSendFsmEvents()
	{
		Worlds();
		GameObject menu = Make("Menu", typeof(PlayMakerFSM));
		Fsm fsm = menu.GetComponent<PlayMakerFSM>().Fsm;
		fsm.AddState("Main");
		fsm.AddState("Options");
		// The OPTIONS event takes the machine from Main to Options, which is what the click is
		// expected to trigger.
		fsm.AddTransition("Main", "OPTIONS", "Options");
		menu.SetActive(true);
		GameObject play = new GameObject("Play");
		new GameObject("Label").transform.parent = play.transform;
		GuiMainMenuCreditsOnClick credits = LevelTests.Button<GuiMainMenuCreditsOnClick>(null);
		credits.DisableButtons = new[] { play.transform };
		SELSAVIASendFSMEventOnClick options = LevelTests.Button<SELSAVIASendFSMEventOnClick>(null);
		options.transform.position = new Vector3(0.1f, 0.1f, 0);
		options.Fsm = menu.GetComponent<PlayMakerFSM>();
		options.eventName = "OPTIONS";
		Frames(1);

		LevelTests.Click(credits);
		// Credits deactivates each listed button and also its child label.
		Assert.False(play.activeSelf || play.transform.GetChild(0).gameObject.activeSelf);
		LevelTests.Click(options);
		Assert.Equal("Options", fsm.ActiveStateName);
	}

	[Fact]
	public void IntroPlaysItsExplosionThenLoadsTheFirstLevel()
	{
		GameObject go = Make("Intro", typeof(AudioSource), typeof(Intro));
		Intro intro = go.GetComponent<Intro>();
		intro.sound = go.audio;
		go.SetActive(true);
		Frames(1);

		intro.PlayExplosion();
		Assert.True(go.audio.isPlaying);
		intro.EndIntro();
		// EndIntro sets 1-1 as the next level and loads the loading scene.
		Assert.Equal("1-1", LevelManager.NextLevel);
		Assert.Equal(LevelManager.LOADINGLEVEL, Application.loadedLevelName);
	}

	/// <summary>
	/// With no Rigidbody the action still finishes and the machine moves on.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SleepActionStopsTheOwnersBodyOrSkipsQuietly(bool body)
	{
		GameObject go = Make("Crate", typeof(PlayMakerFSM));
		if (body)
			go.AddComponent<Rigidbody>().velocity = Vector3.one;
		Sleep sleep = new Sleep();
		sleep.Reset();
		sleep.gameObject = new FsmOwnerDefault();
		Fsm fsm = go.GetComponent<PlayMakerFSM>().Fsm;
		fsm.AddState("Sleep", sleep);
		fsm.AddState("Next");
		fsm.AddTransition("Sleep", "FINISHED", "Next");
		go.SetActive(true);

		Frames(1);
		Assert.Equal("Next", fsm.ActiveStateName);
		// With a body, the object ends asleep at zero velocity.
		Assert.True(!body || (go.rigidbody.sleeping && go.rigidbody.velocity == Vector3.zero));
	}

	[Fact]
	public void InitialCameraMovementSweepsToTheStartPoseThenSendsItsEvent()
	{
		Worlds(true);
		GameObject go = Make("Director", typeof(PlayMakerFSM));
		Fsm fsm = go.GetComponent<PlayMakerFSM>().Fsm;
		fsm.AddState("Intro", new PlayInitialCameraMovement { cameraObject = orbit.gameObject, finishedEvent = new FsmEvent("DONE") });
		fsm.AddState("Play");
		fsm.AddTransition("Intro", "DONE", "Play");
		Frames(1);
		// Before the director runs, the camera is already at the intro start: yawed 90 degrees at
		// 13 + 10 = 23 units, with no pitch.
		Assert.True(LevelTests.Near(Quaternion.Euler(0, 90, 0) * new Vector3(0, 0, -23), orbit.transform.position));

		go.SetActive(true);
		Frames(10);
		// After 10 frames the sweep is running with orbit enabled; by frame 90 it has sent DONE,
		// disabled orbit and left the camera at the rest pose.
		Assert.Equal("Intro", fsm.ActiveStateName);
		Assert.True(orbit.enabled);
		Frames(80);
		Assert.Equal("Play", fsm.ActiveStateName);
		Assert.False(orbit.enabled);
		Assert.True(Facing(first));
	}
}
