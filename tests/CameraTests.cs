/*
 * Drives the orbit camera of a built world through input, glides, intro, effects, restart and
 * shake, and checks the pose that results. Pose asserts a rotation within 0.1 degree of a pitch
 * and yaw, and a position that distance behind a look-at point along that rotation. Ramp sums
 * eased per-frame factors at 30 frames per second, which gives the total turn an eased input
 * yields over a number of frames. BuildWorld, StartPlay, Raise and the orbit, world and level
 * fields are inherited.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// The orbit camera, its glides, intro, effects, restart and shake, the find-player button, and what follows the camera.
public class CameraTests : WorldScene
{
	Transform Cam { get { return orbit.transform; } }

	void Pose(float pitch, float yaw, Vector3 at, float distance)
	{
		Assert.True(Quaternion.Angle(Quaternion.Euler(pitch, yaw, 0), Cam.rotation) < 0.1f, "rotation " + Cam.eulerAngles);
		// The camera sits distance units along its own -z from the target, so at pitch 30, yaw 0
		// and distance 13 it is 13 units back from the origin and above it.
		Near(at + Cam.rotation * new Vector3(0, 0, -distance), Cam.position);
	}

	static float Ramp(int frames, float start, float length)
	{
		// Ramp(10, 0, 0.2) sums frames at 1/30 s up to 10/30 s, each weighted by SmoothStep of how
		// far it is into the 0.2 s ramp; frames past the ramp add a full 1.
		return Enumerable.Range(1, frames).Sum(i => Mathf.SmoothStep(0, 1, Mathf.Clamp01((i / 30f - start) / length)));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void MouseDragAndRightStickTurnTheCameraButNotWhilePaused(float sensitivity, bool invert)
	{
		BuildWorld(3);
		StartPlay("1-1", 30);
		SELSAVIAGameProperties.Instance.mouseSensitivity = sensitivity;
		SELSAVIAGameProperties.Instance.invertCameraY = invert;
		Pose(30, 0, Vector3.zero, 13);

		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 0.5f);
		Input.SetButton("Select Destination / Rotate Camera", true);
		Frames(10);
		// Expected yaw is the eased sum times 720 over the screen height times sensitivity; pitch
		// moves by half of that, with the sign flipped when invertCameraY is set.
		float yaw = Ramp(10, 0, 0.2f) * 720f / Screen.height * sensitivity;
		Pose(30 - yaw * 0.5f * (invert ? -1 : 1), yaw, Vector3.zero, 13);
		Assert.True(orbit.isRotating);
		// Five paused frames leave the pose unchanged while the button is still held.
		level.Pause();
		Frames(5);
		Pose(30 - yaw * 0.5f * (invert ? -1 : 1), yaw, Vector3.zero, 13);
		level.UnPause();
		Input.SetButton("Select Destination / Rotate Camera", false);
		Frames(1);

		// The right stick eases in after 0.05 s over 0.05 s, at 2 degrees per eased frame times
		// sensitivity, checked to one decimal place.
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Right Stick Horizontal", 1);
		Quaternion before = Cam.rotation;
		Frames(10);
		Assert.Equal(Ramp(10, 0.05f, 0.05f) * 2 * sensitivity, Quaternion.Angle(before, Cam.rotation), 1);
		// Reloads saved preferences so the changed sensitivity and inversion don't carry into
		// other tests.
		SELSAVIAGameProperties.LoadUserPreferences();
	}

	[Fact]
	public void CameraGlidesToThePlayersFaceToAFaceAndBetweenWorlds()
	{
		BuildWorld(3);
		CubeWorld next = Make("Next", typeof(CubeWorld)).GetComponent<CubeWorld>();
		next.transform.position = new Vector3(40, 0, 0);
		next.CameraDistance = 20;
		next.PreviousWorld = world;
		world.NextWorld = next;
		next.gameObject.SetActive(true);
		StartPlay("1-1", 30);

		orbit.FindPlayer();
		Frames(1);
		Assert.True(orbit.IsFindingFace);
		Frames(60);
		Assert.False(orbit.IsFindingFace);
		// The player's face is expected at pitch 45, yaw 315, distance 13.
		Pose(45, 315, Vector3.zero, 13);
		orbit.GotoFace(world, CubeWorld.FRONTSIDENAME, 10, 0);
		Frames(60);
		Pose(-22, 165, Vector3.zero, 13);
		// FindPlayerFast reaches the pose without any frame running.
		orbit.FindPlayerFast();
		Pose(45, 315, Vector3.zero, 13);

		orbit.MoveToNextPlanet();
		// Moving to the next planet switches the target and takes that world's CameraDistance of
		// 20.
		Frames(90);
		Assert.Same(next.transform, orbit.target);
		Pose(45, 315, next.transform.position, 20);
		orbit.MoveToPreviousPlanet();
		Frames(90);
		Pose(45, 315, Vector3.zero, 13);
	}

	[Fact]
	public void FindingThePlayerFastFromAnotherWorldMakesItsWorldTheTargetOfLaterGlides()
	{
		BuildWorld(3);
		CubeWorld next = Make("Next", typeof(CubeWorld)).GetComponent<CubeWorld>();
		next.transform.position = new Vector3(40, 0, 0);
		world.NextWorld = next;
		next.gameObject.SetActive(true);
		StartPlay("1-1", 30);
		orbit.MoveToNextPlanet();
		Frames(90);

		level.FindPlayerFast();
		// A glide around the origin shows that world, not next, is the target again.
		orbit.GotoFace(world, CubeWorld.FRONTSIDENAME, 10, 0);
		Frames(60);
		Pose(-22, 165, Vector3.zero, 13);
	}

	[Fact]
	public void IntroSweepRunsFromTheLevelFsmAndThenRests()
	{
		BuildWorld(3);
		StartPlay("1-1", 30);
		orbit.enableIntroMovement = true;
		orbit.introMoveHorizontalRotation = 90;
		orbit.introMoveVerticalRotation = 60;
		orbit.introMoveExtraDistance = 10;
		orbit.SetStartPosition();
		// Distance 13 plus the extra 10 gives 23.
		Pose(60, 90, Vector3.zero, 23);
		PlayMakerFSM fsm = new GameObject("Level FSM", typeof(PlayMakerFSM)).GetComponent<PlayMakerFSM>();
		// Entering Intro starts the sweep; INTRO DONE at its end moves the FSM to Play.
		fsm.Fsm.AddState("Intro", new PlayInitialCameraMovement { cameraObject = orbit.gameObject, finishedEvent = new FsmEvent("INTRO DONE") });
		fsm.Fsm.AddState("Play");
		fsm.Fsm.AddTransition("Intro", "INTRO DONE", "Play");

		Frames(2);
		Assert.True(orbit.IsPlayingIntroMovement);
		Frames(90);
		Assert.Equal("Play", fsm.Fsm.ActiveStateName);
		Assert.False(orbit.enabled);
		// After the sweep the camera rests at the default pose with the orbit disabled.
		Pose(30, 0, Vector3.zero, 13);
	}

	[Fact]
	public void PauseSwapsTheEffectsRestartResetsTheCameraAndShakesFade()
	{
		BuildWorld(3);
		StartPlay("1-1", 30);
		MonoBehaviour[] fx = Enumerable.Range(0, 4).Select(i => (MonoBehaviour)new GameObject("fx", typeof(Subcamera)).GetComponent<Subcamera>()).ToArray();
		Subcamera sub = new GameObject("Sub", typeof(Subcamera)).GetComponent<Subcamera>();
		orbit.InGameActiveEffects = new[] { fx[0] };
		orbit.PauseActiveEffects = new[] { fx[1] };
		sub.InGameActiveEffects = new[] { fx[2] };
		sub.PauseActiveEffects = new[] { fx[3] };
		orbit.SubCameras = new[] { sub };

		// Pause enables only the pause effects on the camera and its subcamera; UnPause reverses
		// that.
		level.Pause();
		Assert.Equal(new[] { false, true, false, true }, fx.Select(f => f.enabled));
		level.UnPause();
		Assert.Equal(new[] { true, false, true, false }, fx.Select(f => f.enabled));

		orbit.GotoFace(world, CubeWorld.LEFTSIDENAME, 0, 0);
		Frames(60);
		// A restart snaps back to the default pose and leaves the orbit disabled.
		orbit.RestartLevel();
		Pose(30, 0, Vector3.zero, 13);
		Assert.False(orbit.enabled);

		orbit.enabled = true;
		// Up to one unit per axis for 0.5 s: displaced after one frame, back at rest after 20
		// more.
		orbit.shakeTime = 0.5f;
		orbit.shakeMax = Vector3.one;
		orbit.Shake();
		Frames(1);
		Assert.NotEqual(Vector3.zero, Cam.position - Cam.rotation * new Vector3(0, 0, -13));
		Frames(20);
		Pose(30, 0, Vector3.zero, 13);
		CameraShake shake = new GameObject("Shaken", typeof(CameraShake)).GetComponent<CameraShake>();
		// One frame lets the new component start; after a second Shake, 31 frames return it to the
		// origin.
		Frames(1);
		shake.Shake();
		Frames(1);
		Assert.NotEqual(Vector3.zero, shake.transform.position);
		shake.Shake();
		Frames(31);
		Assert.Equal(Vector3.zero, shake.transform.position);
	}

	[Fact]
	public void FindPlayerButtonBlinksWhileThePlayerIsHiddenAndGlidesOnClickOrPad()
	{
		BuildWorld(3);
		Raise("1-0", 4);
		StartPlay("1-2", 30);
		level.isInit = true;
		GameObject button = Make("Find player", typeof(GUITexture), typeof(SELSAVIAGuiControlComponent), typeof(SELSAVIAGuiClickComponent), typeof(Animation), typeof(GuiFindPlayerOnClick));
		SELSAVIAGuiClickComponent click = button.GetComponent<SELSAVIAGuiClickComponent>();
		click.clickDelay = 0;
		click.OnClickBehaviors = new[] { button.GetComponent<GuiFindPlayerOnClick>() };
		button.SetActive(true);
		Animation blink = button.GetComponent<Animation>();

		Frames(2);
		Assert.True(blink.isPlaying);
		Raise("1-0", 0);
		Frames(2);
		Assert.False(blink.isPlaying);
		// The pad button starts the glide and sets the control active, as a click would.
		Rewired.ReInput.players.GetPlayer(0).SetButton("Find Player", true);
		Frames(1);
		Assert.True(orbit.IsFindingFace);
		Assert.Equal(SELSAVIAGuiControlComponent.ControlState.active, button.GetComponent<SELSAVIAGuiControlComponent>().State);
		Frames(60);
		Pose(45, 315, Vector3.zero, 13);
		orbit.GotoFace(world, CubeWorld.BACKSIDENAME, 0, 0);
		Frames(60);
		// With clickDelay 0, a click glides back to the player's face as well.
		click.DoClick();
		Frames(60);
		Pose(45, 315, Vector3.zero, 13);
	}

	[Fact]
	public void AttachedObjectsFollowAndBillboardsFaceTheCamera()
	{
		BuildWorld(3);
		StartPlay("1-1", 30);
		CameraAttach attached = new GameObject("Hud", typeof(CameraAttach)).GetComponent<CameraAttach>();
		attached.positionToCamera = new Vector3(0, 0, 2);
		Transform board = new GameObject("Board", typeof(Billboard)).transform;
		board.position = new Vector3(0, 0, 5);
		orbit.GotoFace(world, CubeWorld.FRONTSIDENAME, 0, 0);
		Frames(60);

		// The attached object copies the camera rotation and sits 2 units ahead along its forward;
		// the billboard's forward points from the board towards the camera.
		Assert.Equal(Cam.rotation, attached.transform.rotation);
		Near(Cam.position + Cam.forward * 2, attached.transform.position);
		Near((Cam.position - board.position).normalized, board.forward);
	}
}
