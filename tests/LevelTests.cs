/*
 * Builds a small level scene in code, then drives it frame by frame and checks the Level, its FSM,
 * saved UserData and which objects are active. Scene creates the world, camera, interface, music,
 * Level and wormholes, and fills the shared fields. Player and MakeGoal add the actors and must be
 * called after Scene. Click, Press and PressPadPause each hold an input down for one frame and
 * release it for another. AssertPaused checks together every piece that a pause switches over.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// Playing a level: start, pause, restart, the goal and its wormhole, death and respawn, the monolith, items.
public class LevelTests : GameTest
{
	/// <summary>
	/// An empty behaviour whose enabled flag stands for one camera effect; the camera gets two of
	/// them.
	/// </summary>
	public class Effect : MonoBehaviour { }

	// A state action that calls into the scene, as the level FSM's call-method actions do.
	public class Call : FsmStateAction
	{
		readonly System.Action run;
		public Call(System.Action run) { this.run = run; }
		/// <summary>
		/// Finishes as soon as the callback returns, so a FINISHED transition out of its state
		/// fires on entry; this is how the Restart state gets back to Play.
		/// </summary>
		public override void OnEnter() { run(); Finish(); }
	}

	Level level;
	OrbitMouse orbit;
	PlayMakerFSM fsm;
	GameObject ui, pauseMenu, black, music;
	/// <summary>
	/// Stays null until Player runs; the Restart callback checks it, so scenes without a player can
	/// still restart.
	/// </summary>
	PlayerData player;

	// A level scene: a world, the orbit camera with an in-game and a pause effect, the interface, the pause menu and
	// background, the black cover, the music, the Level (world 2, level 3) and its FSM, and the wormholes.
	wormhole[] Scene(int holes)
	{
		GameObject world = Make("World", typeof(CubeWorld));
		// Together with the 30 degree vertical rotation below, this fixes the start camera
		// position the first test expects: Euler(30, 0, 0) applied to (0, 0, -13).
		world.GetComponent<CubeWorld>().CameraDistance = 13;
		GameObject cam = Make("Camera", typeof(OrbitMouse), typeof(Effect), typeof(Effect));
		orbit = cam.GetComponent<OrbitMouse>();
		orbit.target = world.transform;
		orbit.InitialVerticalRotation = 30;
		orbit.SubCameras = new Subcamera[0];
		// The first Effect is the in-game set and the second the pause set, so AssertPaused can
		// tell which set is on.
		orbit.InGameActiveEffects = new MonoBehaviour[] { cam.GetComponents<Effect>()[0] };
		orbit.PauseActiveEffects = new MonoBehaviour[] { cam.GetComponents<Effect>()[1] };
		// The Level comes before the menus: Escape in the pause menu resumes only if the Level's Update runs first.
		GameObject go = Make("Level", typeof(Level), typeof(PlayMakerFSM));
		ui = new GameObject("Interface");
		new GameObject("Find player").transform.parent = ui.transform;
		pauseMenu = new GameObject("Pause menu");
		pauseMenu.SetActive(false);
		GameObject background = new GameObject("Pause background");
		background.SetActive(false);
		// Left active so the start test can see the Level hide it.
		black = new GameObject("Black");
		music = Make("Music", typeof(AudioSource), typeof(crossFadeMusic));
		crossFadeMusic fade = music.GetComponent<crossFadeMusic>();
		fade.Racks = new[] { new SELSAVIAAudioVolumeRack { source = music.audio, audioChannel = "Music" } };
		level = go.GetComponent<Level>();
		fsm = go.GetComponent<PlayMakerFSM>();
		// The tests read and write UserData under this pair, (2, 3).
		level.WorldNumber = 2;
		level.LevelNumber = 3;
		level.InGameInterface = ui.transform;
		level.PauseMenu = pauseMenu.transform;
		level.PauseBackground = background.transform;
		level.blackTexture = black.transform;
		level.MusicSource = fade;
		level.LevelFSM = fsm;
		Fsm f = fsm.Fsm;
		f.AddState("Play");
		// Runs the restart chain in this order: checkpoint colliders stay off while the level is
		// restored and the player is prepared, and FinishRespawn comes after EndRestart.
		f.AddState("Restart", new Call(() => {
			level.BeginRestart();
			level.DisableCheckpointColliders();
			level.RestoreInitialLevelState();
			if (player) player.PrepareRespawn();
			level.EnableCheckpointColliders();
			level.EndRestart();
			if (player) player.FinishRespawn();
		}));
		f.AddState("End", new Call(level.EndLevel));
		f.AddGlobalTransition("RESTARTLEVEL", "Restart");
		f.AddGlobalTransition("ENDLEVEL", "End");
		// Restart returns to Play through Call's FINISHED, but End has no way out, so the end test
		// can still see it afterwards.
		f.AddTransition("Restart", "FINISHED", "Play");
		wormhole[] result = new wormhole[holes];
		for (int i = 0; i < holes; i++) {
			GameObject h = Make("Wormhole", typeof(SphereCollider), typeof(wormhole), typeof(WormholeGameState));
			h.collider.isTrigger = true;
			// Holes sit 5 units apart starting at x = 5, away from the goal at the origin;
			// objective numbers start at 1, which the end test reads back as objective 1.
			h.transform.position = new Vector3(5 + 5 * i, 0, 0);
			result[i] = h.GetComponent<wormhole>();
			result[i].objetiveNumber = i + 1;
		}
		// Switched on only after every reference is set, with the wormholes after the Level.
		foreach (GameObject g in new[] { world, cam, music, go })
			g.SetActive(true);
		foreach (wormhole h in result)
			h.gameObject.SetActive(true);
		return result;
	}

	// The player: body, respawn glow and shadow children, the death effect and cursor prefabs, its controller.
	GameObject Player(Vector3 at)
	{
		GameObject fx = Make("Dead FX", typeof(Animation));
		GameObject cursor = Make("Cursor");
		GameObject p = Make("Player", typeof(SphereCollider), typeof(AudioSource), typeof(soundRandomizer),
			typeof(NavigationNavigator), typeof(PlayerControl), typeof(PlayerData));
		p.tag = "Player";
		p.transform.position = at;
		PlayerControl control = p.GetComponent<PlayerControl>();
		control.DestinationCursor = cursor.transform;
		control.movingSound = p.audio;
		// One randomizer serves as both the click and the wrong sounds.
		control.clickSounds = control.wrongSounds = p.GetComponent<soundRandomizer>();
		player = p.GetComponent<PlayerData>();
		player.deadFX = fx;
		player.deadFXSync = p.transform;
		// Children are made in the order body, glow, shadow; the indices below assign them to the
		// three PlayerData slots in that order.
		GameObject[] parts = new[] { "Body", "Respawn glow", "Shadow" }.Select(n => new GameObject(n)).ToArray();
		foreach (GameObject part in parts)
			part.transform.parent = p.transform;
		player.hideOnDeath = parts[0];
		player.hideOnRespawn = parts[1];
		player.shadowProjector = parts[2];
		p.SetActive(true);
		return p;
	}

	/// <summary>
	/// Makes a trigger goal tied to the wormhole it opens; its sparks, audio, collider and scale
	/// are what the tests check when it is taken or restored.
	/// </summary>
	Goal MakeGoal(wormhole hole)
	{
		GameObject sparks = Make("Sparks", typeof(ParticleSystem));
		GameObject g = Make("Goal", typeof(SphereCollider), typeof(AudioSource), typeof(Goal), typeof(CrystalGameState));
		g.collider.isTrigger = true;
		Goal goal = g.GetComponent<Goal>();
		goal.hole = hole;
		goal.reductionSpeed = 2;
		goal.reductionLimit = 0.1f;
		goal.goalAudio = g.audio;
		goal.sparks = sparks;
		goal.completedHalo = new GameObject("Halo");
		sparks.SetActive(true);
		g.SetActive(true);
		return goal;
	}

	// An in-game GUI button whose click reaches the receiver T.
	internal static T Button<T>(Transform parent) where T : MonoBehaviour
	{
		GameObject b = Make(typeof(T).Name, typeof(SELSAVIAGuiInGameButton), typeof(T));
		b.transform.parent = parent;
		// The button sits at the viewport centre, and the inset makes it a 40 by 40 pixel square
		// around that point.
		b.transform.position = new Vector3(0.5f, 0.5f, 0);
		b.guiTexture.pixelInset = new Rect(-20, -20, 40, 40);
		SELSAVIAGuiClickComponent click = b.GetComponent<SELSAVIAGuiClickComponent>();
		// With no delay, the click acts within the two frames that Click spends.
		click.clickDelay = 0;
		click.OnClickBehaviors = new MonoBehaviour[] { b.GetComponent<T>() };
		b.SetActive(true);
		return b.GetComponent<T>();
	}

	internal static void Click(Component button)
	{
		// Aims at the centre of the button's screen rect; for a rect (380, 280, 40, 40) the
		// pointer goes to (400, 300). The press and the release each last one frame.
		Rect r = button.guiTexture.GetScreenRect();
		Input.SetMousePosition(new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0));
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Frames(1);
		Input.SetKey(key, false);
		Frames(1);
	}

	static void PressPadPause()
	{
		// Drives the "Pause" action of Rewired player 0 with the same press-and-release pattern
		// that Press uses for keys.
		Rewired.ReInput.players.GetPlayer(0).SetButton("Pause", true);
		Frames(1);
		Rewired.ReInput.players.GetPlayer(0).SetButton("Pause", false);
		Frames(1);
	}

	/// <summary>
	/// Positions come from float movement, so they are compared within 0.001 rather than exactly.
	/// </summary>
	internal static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 1e-3f; }

	void AssertPaused(bool paused)
	{
		Assert.Equal(paused, level.IsPaused);
		// When paused the time scale is exactly 0, and when running it is exactly 1.
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		Assert.Equal(!paused, ui.activeSelf);
		Assert.Equal(paused, pauseMenu.activeSelf);
		Assert.Equal(paused, level.PauseBackground.gameObject.activeSelf);
		Assert.Equal(!paused, orbit.InGameActiveEffects[0].enabled);
		Assert.Equal(paused, orbit.PauseActiveEffects[0].enabled);
	}

	/// <summary>
	/// Start replaces the saved objective count with the number of wormholes unless there are none:
	/// (2, 5) gives 2, while (0, 5) keeps 5.
	/// </summary>
	[Theory]
	[InlineData(2, 5, 2)]
	[InlineData(0, 5, 5)]
	public void StartResetsTimePlacesTheCameraCountsWormholesAndPlaysMusic(int holes, int saved, int expected)
	{
		UserData.SetLevelObjetiveCount(2, 3, saved);
		// Starting from 0 shows that the level start itself sets the time scale back to 1.
		Time.timeScale = 0;
		Scene(holes);

		Frames(1);

		Assert.Equal(expected, UserData.GetLevelObjetiveCount(2, 3));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Near(Quaternion.Euler(30, 0, 0) * new Vector3(0, 0, -13), orbit.transform.position));
		Assert.False(black.activeSelf);
		Assert.True(music.audio.isPlaying);
		Assert.False(level.IsPaused);
	}

	[Fact]
	public void FsmQueriesReadTheLevel()
	{
		Scene(0);
		// This flag is why the previous-planet button is reported as true below.
		level.EnablePreviousPlanetButton = true;
		FsmInt w = new FsmInt(), l = new FsmInt();
		FsmBool find = new FsmBool(), previous = new FsmBool(), next = new FsmBool(), active = new FsmBool();
		// The frame lets the Level start before the query state is added and entered.
		Frames(1);
		fsm.Fsm.AddState("Query", new GetLevelNumber { world = w, level = l },
			new GetActiveInterfaceButtons { showFindPlayerButton = find, previousPlanetButton = previous, nextPlanetButton = next },
			new IsLevelActive { active = active, everyFrame = true });

		fsm.Fsm.SetState("Query");
		Assert.Equal(new[] { 2, 3 }, new[] { w.Value, l.Value });
		Assert.Equal(new[] { true, true, false }, new[] { find.Value, previous.Value, next.Value });
		// The level is not counted as active until isInit is set, and it stops counting once
		// paused; everyFrame makes the action read this again on each frame.
		Assert.False(active.Value);
		level.isInit = true;
		Frames(1);
		Assert.True(active.Value);
		level.Pause();
		Frames(1);
		Assert.False(active.Value);
	}

	[Fact]
	public void PauseButtonPausesAndTheFsmActionResumes()
	{
		Scene(0);
		GuiPauseOnClick pause = Button<GuiPauseOnClick>(ui.transform);
		Frames(1);

		Click(pause);
		AssertPaused(true);

		PauseUnPauseLevel resume = new PauseUnPauseLevel();
		// Reset runs before UnPause is set, so the defaults it applies don't overwrite the field.
		resume.Reset();
		resume.UnPause = true;
		fsm.Fsm.AddState("Resume", resume);
		// The FSM sits in Play, so the event needs a transition out of that state.
		fsm.Fsm.AddTransition("Play", "RESUME", "Resume");
		fsm.SendEvent("RESUME");
		AssertPaused(false);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EscapeOrPadPausesWhenAllowedAndEscapeInMenusGoesBackThenResumes(bool pad)
	{
		Scene(0);
		pauseMenu.AddComponent<GuiMenuEscape>();
		GameObject options = new GameObject("Options");
		options.SetActive(false);
		options.AddComponent<GuiMenuEscape>().PreviousMenu = pauseMenu;
		Frames(1);
		System.Action pause = pad ? (System.Action)PressPadPause : () => Press(KeyCode.Escape);

		// The first press does nothing because the update loop is not yet on, and the second does
		// nothing because pausing is disabled; only the third press pauses.
		pause();
		AssertPaused(false);
		level.EnableUpdateLoop();
		level.DisablePause();
		pause();
		AssertPaused(false);
		level.EnablePause();
		pause();
		AssertPaused(true);
		// Stands in for an options submenu opened from pause: the first Escape goes back to the
		// pause menu and stays paused, and the second Escape resumes.
		pauseMenu.SetActive(false);
		options.SetActive(true);
		Frames(1);
		Press(KeyCode.Escape);
		Assert.True(pauseMenu.activeSelf && !options.activeSelf && level.IsPaused);
		Press(KeyCode.Escape);
		AssertPaused(false);
	}

	[Fact]
	public void EscapePausesAgainAfterThePauseMenuHasBeenShown()
	{
		Scene(0);
		pauseMenu.AddComponent<GuiMenuEscape>();
		Frames(1);
		level.EnableUpdateLoop();
		level.EnablePause();

		// The third press checks that leaving the pause menu by Escape does not block the next
		// pause.
		Press(KeyCode.Escape);
		AssertPaused(true);
		Press(KeyCode.Escape);
		AssertPaused(false);
		Press(KeyCode.Escape);
		AssertPaused(true);
	}

	[Fact]
	public void RestartButtonResumesAndRestoresTheLevelAsItStarted()
	{
		wormhole hole = Scene(1)[0];
		Goal goal = MakeGoal(hole);
		GameObject p = Player(new Vector3(0, 0, -3));
		GuiRestartLevelOnClick restart = Button<GuiRestartLevelOnClick>(pauseMenu.transform);
		restart.hideMenu = pauseMenu;
		restart.PauseMenu = pauseMenu.transform;
		// Moved off zero so the assertion after the click shows that the restart resets the menu's
		// local y.
		pauseMenu.transform.localPosition = new Vector3(0, 50, 0);
		Frames(1);
		// Saved after the first frame, before the goal is taken, so restoring brings back a closed
		// wormhole and an untaken goal.
		level.SaveInitialLevelState();
		p.transform.position = Vector3.zero;
		Frames(60);
		Assert.True(hole.opened);
		// The player is moved back off the goal at the origin before pausing.
		p.transform.position = new Vector3(0, 0, -3);
		level.Pause();
		Frames(1);

		Click(restart);

		AssertPaused(false);
		Assert.Equal(0f, pauseMenu.transform.localPosition.y);
		Assert.Equal("Play", fsm.Fsm.ActiveStateName);
		Assert.False(goal.reached);
		Assert.True(Near(Vector3.one, goal.transform.localScale) && Near(Vector3.zero, goal.transform.position));
		Assert.True(goal.collider.enabled);
		Assert.False(hole.opened);
		Assert.Equal(Vector3.zero, hole.transform.localScale);
	}

	[Fact]
	public void RestartRestoresButtonStatesAfterTheOthers()
	{
		GameObject button = Make("Button", typeof(BoxCollider), typeof(PressButton), typeof(ButtonGameState), typeof(PlayMakerFSM));
		button.GetComponent<PressButton>().ActivateElementLines = new TransformArray[0];
		bool goalRestoredFirst = false;
		Goal goal = null;
		Fsm buttonFsm = button.GetComponent<PlayMakerFSM>().Fsm;
		buttonFsm.AddState("Idle");
		// The lambda reads goal when it runs, which is after the assignment below; it records
		// whether the goal was already restored when the button's FSM got RESTARTLEVEL.
		buttonFsm.AddState("Restart", new Call(() => goalRestoredFirst = !goal.reached));
		buttonFsm.AddGlobalTransition("RESTARTLEVEL", "Restart");
		button.SetActive(true);
		goal = MakeGoal(Scene(1)[0]);
		Frames(1);
		level.SaveInitialLevelState();
		goal.reached = true;

		level.RestartLevel();

		Assert.True(goalRestoredFirst);
	}

	[Fact]
	public void TakingTheGoalOpensItsWormholeWhichEndsTheLevel()
	{
		wormhole hole = Scene(1)[0];
		Goal goal = MakeGoal(hole);
		GameObject p = Player(new Vector3(0, 0, -3));
		Frames(1);
		// The wormhole stays at zero scale until the goal is taken.
		Assert.Equal(Vector3.zero, hole.transform.localScale);

		p.transform.position = Vector3.zero;
		Frames(1);
		Assert.True(goal.reached);
		Assert.True(goal.sparks.activeSelf && goal.sparks.particleSystem.isPlaying);
		Assert.True(goal.goalAudio.isPlaying);
		// This gives the wormhole time to grow to full scale and open.
		Frames(60);
		Assert.True(hole.opened);
		Assert.Equal(Vector3.one, hole.transform.localScale);
		Assert.False(goal.collider.enabled);
		Assert.Equal("Play", fsm.Fsm.ActiveStateName);

		p.transform.position = hole.transform.position;
		Frames(1);
		// Entering the open wormhole ends the level: objective 1 is saved as completed, and the
		// level pauses with the interface hidden.
		Assert.Equal("End", fsm.Fsm.ActiveStateName);
		Assert.True(UserData.IsObjetiveCompleted(2, 3, 1));
		Assert.True(level.IsPaused);
		Assert.False(ui.activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CrystalShowsWhetherItsObjectiveIsWonAndPausesItsMovieWithTheLevel(bool won)
	{
		UserData.SetLevelObjetiveCount(2, 3, 2);
		// Objective 2 is saved as won or not, and the crystal picks its material from that.
		UserData.CompleteObjetive(2, 3, 2, won);
		Scene(0);
		GameObject c = Make("Crystal", typeof(MeshRenderer), typeof(CrystalCatched));
		CrystalCatched crystal = c.GetComponent<CrystalCatched>();
		crystal.objetive = 2;
		crystal.catchedMaterial = new Material();
		crystal.unCatchedMaterial = new Material();
		crystal.texture = new MovieTexture();
		c.SetActive(true);

		Frames(1);
		Assert.Same(won ? crystal.catchedMaterial : crystal.unCatchedMaterial, c.renderer.sharedMaterial);
		Assert.True(crystal.texture.loop && crystal.texture.isPlaying);
		level.Pause();
		Frames(1);
		Assert.False(crystal.texture.isPlaying);
		level.UnPause();
		Frames(1);
		Assert.True(crystal.texture.isPlaying);
	}

	[Theory]
	[InlineData("ColliderObject", false)]
	[InlineData("Water", true)]
	[InlineData(null, false)]
	public void PlayerDiesOnAHazardThenTheLevelRestartsAndRespawnsIt(string hazard, bool trigger)
	{
		Scene(0);
		// A shake of one second makes a death move the camera away from its resting position,
		// which is asserted after the death.
		orbit.shakeTime = 1;
		orbit.shakeMax = Vector3.one;
		GameObject p = Player(Vector3.zero);
		Frames(1);
		level.SaveInitialLevelState();
		Vector3 rest = orbit.transform.position;
		GameObject h = null;
		if (hazard == null) {
			p.SendMessage("LaserHit", new LaserHitInfo(Vector3.forward, Vector3.zero));
		} else {
			h = Make(hazard, typeof(BoxCollider), typeof(Rigidbody));
			h.tag = hazard;
			h.collider.isTrigger = trigger;
			h.SetActive(true);
		}

		Frames(2);
		Animation fx = p.GetComponentsInChildren<Animation>(true)[0];
		Assert.False(player.hideOnDeath.activeSelf);
		Assert.True(fx.gameObject.activeSelf && fx.lastPlayed == "dead");
		Assert.False(p.GetComponent<PlayerControl>().enabled || p.collider.enabled);
		Assert.False(Near(rest, orbit.transform.position));
		// The hazard is moved far away so the respawned player does not touch it again.
		if (h)
			h.transform.position = new Vector3(0, 100, 0);
		// Enough frames for the restart through the FSM to finish the respawn and return to Play.
		Frames(55);
		Assert.Equal("Play", fsm.Fsm.ActiveStateName);
		Assert.True(player.hideOnDeath.activeSelf && player.shadowProjector.activeSelf);
		Assert.False(fx.gameObject.activeSelf || player.hideOnRespawn.activeSelf);
		Assert.True(p.GetComponent<PlayerControl>().enabled && p.collider.enabled);
	}

	[Theory]
	[InlineData(3, "0010")]
	[InlineData(4, "0001")]
	[InlineData(5, "0001")]
	public void MonolithBreaksWhenFourOrMoreBeamsHitItInOneFrame(int beams, string hitSoundsPlayed)
	{
		GameObject m = Make("Monolith", typeof(BoxCollider), typeof(AudioSource), typeof(Monolyth));
		m.transform.position = new Vector3(1, 2, 3);
		Monolyth monolith = m.GetComponent<Monolyth>();
		monolith.explosionObject = Make("Explosion");
		monolith.explosionPosition = m.transform;
		monolith.hideonDie = new GameObject("Body");
		monolith.destroyParticles = new GameObject("Dust");
		monolith.HideObject = new GameObject("Rubble").transform;
		monolith.laserCollider = m.collider;
		monolith.destroyTime = 0.5f;
		// Four pieces and four sounds, one for each hit count up to the breaking point.
		monolith.vibratingMonolyths = Enumerable.Range(0, 4).Select(i => new GameObject("Piece").transform).ToArray();
		monolith.hitSounds = Enumerable.Range(0, 4).Select(i => new GameObject("Hit").AddComponent<AudioSource>()).ToArray();
		monolith.vibratingSound = m.audio;
		m.SetActive(true);
		Frames(1);

		for (int frame = 0; frame < 30; frame++) {
			for (int b = 0; b < beams; b++)
				m.SendMessage("LaserHit", new LaserHitInfo(Vector3.forward, Vector3.zero));
			Frames(1);
		}

		bool broken = beams >= 4;
		Assert.Equal(hitSoundsPlayed, string.Concat(monolith.hitSounds.Select(s => s.playCount)));
		Assert.Equal(broken, !monolith.hideonDie.activeSelf && monolith.destroyParticles.activeSelf);
		Assert.Equal(broken, monolith.HideObject.position == m.transform.position);
		Assert.Equal(!broken, m.collider.enabled);
		// Unbroken, one piece is active per beam up to four; broken, none remain.
		Assert.Equal(broken ? 0 : Mathf.Min(beams, 4), monolith.vibratingMonolyths.Count(t => t.gameObject.activeSelf));
	}

	[Fact]
	public void ItemFollowsQueuedPointsFrozenWhilePausedUntilCleared()
	{
		Scene(0);
		GameObject go = Make("Item", typeof(Item));
		go.SetActive(true);
		Item item = go.GetComponent<Item>();
		Frames(1);
		// Both points are queued at once and followed in order; autorotate on the first leg turns
		// the item toward Vector3.back, its direction of travel.
		item.AddNavigationPoint(new AutomaticNavigationPoint { destination = new Vector3(0, 0, -3), movementSpeed = 3, autorotate = true });
		item.AddNavigationPoint(new AutomaticNavigationPoint { destination = new Vector3(3, 0, -3), movementSpeed = 3 });

		// Enough for the whole 3-unit first leg at speed 3.
		Frames(31);
		Assert.True(Near(new Vector3(0, 0, -3), go.transform.position));
		Assert.True(Near(Vector3.back, go.transform.forward));
		level.Pause();
		Frames(10);
		Assert.True(Near(new Vector3(0, 0, -3), go.transform.position));
		level.UnPause();
		// After unpausing, the item has gone one of the three units toward (3, 0, -3); clearing
		// the queue then stops it there.
		Frames(11);
		Assert.True(Near(new Vector3(1, 0, -3), go.transform.position));
		item.ClearNavigation();
		Frames(10);
		Assert.True(Near(new Vector3(1, 0, -3), go.transform.position));
	}
}
