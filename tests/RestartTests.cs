/*
 * Tests build puzzle elements with their GameState companions, call level.SaveInitialLevelState
 * once they are set up, change them during play, then check that level.RestartLevel puts each
 * back. The constructor wires the level FSM so RESTARTLEVEL runs the restore between switching the
 * checkpoint colliders off and on again. The melting-block tests stand beams from Scene.Beam in
 * front of a block and read its counter marks as a string of ones and zeros. Scene.States gives
 * one letter per FSM, R after a restart and E once the level has ended.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = AdvancedTeleport.TeleportStatus;

// Level restarts through Level and the ObjectGameState objects; the melting block they restore.
public class RestartTests : GameTest
{
	readonly Level level;
	readonly Transform player;

	// The level FSM: on RESTARTLEVEL it restores the level between the checkpoint colliders' switches.
	public RestartTests()
	{
		level = Scene.Level();
		player = Scene.Player();
		PlayMakerFSM fsm = Scene.Fsm(level.gameObject, "RESTARTLEVEL", "ENDLEVEL");
		// Assigning LevelFSM ties the level to this machine, and the restore steps below run when
		// it receives RESTARTLEVEL.
		level.LevelFSM = fsm;
		Scene.On(fsm, "RESTARTLEVEL", () => {
			level.DisableCheckpointColliders();
			level.RestoreInitialLevelState();
			level.EnableCheckpointColliders();
		});
	}

	static GameObject Obj(string name, params System.Type[] types)
	{
		GameObject go = Make(name, types);
		// Each object gets its own spot below the play area, 3 units per letter of its name: Box
		// lands at (9, -20, 0), the position the restart test expects back.
		go.transform.position = new Vector3(name.Length * 3, -20, 0);
		return go;
	}

	[Fact]
	public void ARestartPutsButtonsFsmsTransformsAndCollidersBack()
	{
		PlayMakerFSM e = Scene.Element("e");
		GameObject go = Make("Button", typeof(PressButton), typeof(ButtonGameState), typeof(BoxCollider));
		go.collider.isTrigger = true;
		PressButton b = go.GetComponent<PressButton>();
		b.Type = AbstractPressButton.ButtonType.Toggle;
		b.ActivateElementLines = new[] { Scene.Line(e) };
		PlayMakerFSM bf = Scene.Fsm(go, "RESTARTLEVEL");
		go.SetActive(true);
		b.Init();
		GameObject box = Obj("Box", typeof(TransformGameState), typeof(BoxCollider));
		box.GetComponent<TransformGameState>().saveTransform = box.GetComponent<TransformGameState>().saveRotation = true;
		box.SetActive(true);
		GameObject door = Obj("Door1", typeof(FSMGameState), typeof(BoxCollider));
		PlayMakerFSM df = door.GetComponent<FSMGameState>().fsm = Scene.Fsm(door, "RESTARTLEVEL");
		door.collider.enabled = false;
		door.SetActive(true);
		Frames(1);
		// Saving only after one frame makes the snapshot hold the settled start: the button off,
		// the box at its spot and the door collider disabled.
		level.SaveInitialLevelState();

		player.position = go.transform.position;
		Frames(1);
		// A player standing on the toggle button switches it on.
		Assert.True(b.isActive);
		box.transform.position = Vector3.one;
		box.transform.rotation = Quaternion.Euler(0, 45, 0);
		box.collider.enabled = false;
		door.collider.enabled = true;
		level.RestartLevel();

		Assert.False(b.isActive);
		Assert.Equal("RR", Scene.States(bf, df));
		Assert.Equal(2, e.Fsm.Variables.GetFsmInt("Activators").Value);
		Assert.Equal(new Vector3(9, -20, 0), box.transform.position);
		Assert.Equal(Quaternion.identity, box.transform.rotation);
		Assert.True(box.collider.enabled);
		// The door collider returns to disabled, its state when saved, though it was enabled
		// during play.
		Assert.False(door.collider.enabled);
	}

	// Each element switched to its state 1 during play comes back to state 0 and its saved values.
	[Fact]
	public void ARestartPutsProgrammedElementsBackToTheirInitialStates()
	{
		GameObject t = Obj("Portal", typeof(TeleportStateManager), typeof(TeleportGameState), typeof(AudioSource));
		AdvancedTeleport portal = t.GetComponent<AdvancedTeleport>();
		portal.insideMarker = new GameObject("Marker");
		portal.changeColorSound = t.audio;
		t.GetComponent<TeleportStateManager>().states = new[] { new TeleportState(), new TeleportState { color = AdvancedTeleport.TeleportColor.Red } };
		PlayMakerFSM tf = Scene.Fsm(t, "RESET COLOR", "RESTARTLEVEL");
		GameObject mt = Obj("MultiPortal", typeof(MultiTeleportStateManager), typeof(MultiTeleportGameState));
		MultiTeleport multi = mt.GetComponent<MultiTeleport>();
		multi.insideMarker = new GameObject("Marker");
		mt.GetComponent<MultiTeleportStateManager>().states = new[] { new MultiTeleportState(), new MultiTeleportState { originSymbol = MultiTeleport.TeleportSymbol.Square } };
		Scene.Fsm(mt, "RESET COLOR", "RESTARTLEVEL");
		GameObject o = Obj("Orbiter", typeof(ProgrammableOrbiterStateManager), typeof(ProgrammableOrbiterGameState));
		ProgrammableOrbiter orbiter = o.GetComponent<ProgrammableOrbiter>();
		orbiter.target = new GameObject("Body").transform;
		orbiter.angle = 30;
		orbiter.rotationSpeed = 90;
		o.GetComponent<ProgrammableOrbiterStateManager>().states = new[] { new ProgrammableOrbiterState { targetAngle = 30 }, new ProgrammableOrbiterState { behavior = ProgrammableOrbiter.OrbitBehavior.Rotative } };
		GameObject r = Obj("Rotator", typeof(ProgrammableRotatorStateManager), typeof(ProgrammableRotatorGameState), typeof(AudioSource));
		ProgrammableRotator rotator = r.GetComponent<ProgrammableRotator>();
		rotator.target = new GameObject("Turned").transform;
		rotator.rotationAxis = Vector3.up;
		rotator.rotationSpeed = 900;
		rotator.changeSound = r.audio;
		rotator.planetNotification = Scene.Notification();
		r.GetComponent<ProgrammableRotatorStateManager>().states = new[] { new ProgrammableRotatorState(), new ProgrammableRotatorState { targetAngle = 90 } };
		GameObject p = Obj("Pump", typeof(WaterPumpStateManager), typeof(WaterPumpGameState));
		p.GetComponent<WaterPumpGameState>().manager = p.GetComponent<WaterPumpStateManager>();
		p.GetComponent<WaterPumpStateManager>().states = new[] { new WaterPumpState(), new WaterPumpState { markerLevel = 2 } };
		GameObject[] all = { t, mt, o, r, p };
		foreach (GameObject go in all)
			go.SetActive(true);
		// isInit lets the orbiter and rotator move once their state 1 is applied.
		level.isInit = true;
		Frames(1);
		level.SaveInitialLevelState();

		foreach (GameObject go in all)
			go.GetComponent<ObjectStateManager>().SetState(1);
		portal.isActiveOnStart = false;
		portal.Disable();
		// Twenty frames let the rotator, at 900 degrees a second, reach 90, and let the Rotative
		// orbiter leave 30.
		Frames(20);
		Assert.Equal(AdvancedTeleport.TeleportColor.Red, portal.FXColor);
		// Two sounds are expected: the portal's change to red and the rotator's change.
		Assert.Equal(2, t.audio.playCount + r.audio.playCount);
		Assert.Equal(90, rotator.angle);
		Assert.NotEqual(30, orbiter.angle);
		level.RestartLevel();

		// The portal returns to its saved start, though isActiveOnStart and its enabled state were
		// changed directly rather than through its state manager.
		Assert.True(portal.isActiveOnStart && portal.State == S.Idle && portal.FXColor == AdvancedTeleport.TeleportColor.Blue);
		Assert.Equal("R", Scene.States(tf));
		// Circle is what state 0 leaves, replacing the Square of state 1.
		Assert.Equal(MultiTeleport.TeleportSymbol.Circle, multi.OriginSymbol);
		Assert.Equal(30, orbiter.angle);
		// The orbiter gets back both the angle 30 it was saved with and state 0's Static
		// behaviour.
		Assert.Equal(ProgrammableOrbiter.OrbitBehavior.Static, orbiter.behavior);
		Assert.Equal(Quaternion.identity, rotator.target.localRotation);
		Assert.Equal(0, p.GetComponent<WaterPump>().markerLevel);
	}

	// The player reaches the crystal, which opens the wormhole; entering it completes the objective and ends the level.
	[Fact]
	public void ARestartClosesTheOpenedWormholeAndResetsTheCrystalAndMusic()
	{
		GameObject w = Obj("Wormhole", typeof(wormhole), typeof(WormholeGameState), typeof(SphereCollider));
		w.collider.isTrigger = true;
		wormhole hole = w.GetComponent<wormhole>();
		w.SetActive(true);
		GameObject c = Make("Crystal", typeof(Goal), typeof(CrystalGameState), typeof(SphereCollider), typeof(AudioSource));
		c.collider.isTrigger = true;
		Goal goal = c.GetComponent<Goal>();
		goal.hole = hole;
		goal.sparks = new GameObject("Sparks");
		goal.sparks.AddComponent<ParticleSystem>();
		goal.completedHalo = new GameObject("Halo");
		goal.goalAudio = c.audio;
		goal.reductionSpeed = 2;
		goal.reductionLimit = 0.1f;
		c.SetActive(true);
		GameObject m = Make("Music", typeof(crossFadeMusic), typeof(CrossfadeMusicGameState), typeof(AudioSource));
		crossFadeMusic music = level.MusicSource = m.GetComponent<crossFadeMusic>();
		music.Racks = new[] { new SELSAVIAAudioVolumeRack { source = m.audio, audioChannel = "Music" } };
		m.GetComponent<CrossfadeMusicGameState>().crossFade = music;
		m.SetActive(true);
		Frames(1);
		level.SaveInitialLevelState();
		// A closed wormhole has zero scale, and opening it grows it to one.
		Assert.Equal(Vector3.zero, w.transform.localScale);

		player.position = c.transform.position;
		// Sixty frames let the crystal register the player and open the hole to full scale.
		Frames(60);
		Assert.True(goal.reached && hole.opened);
		Assert.Equal(Vector3.one, w.transform.localScale);
		player.position = w.transform.position;
		// Pausing the music here lets the restart show that it restores playback.
		music.Pause();
		Frames(1);
		Assert.True(UserData.IsObjetiveCompleted(1, 1, 1));
		// Entering the opened hole completes objective 1 of level 1-1 and moves the level FSM to
		// E.
		Assert.Equal("E", Scene.States(level.LevelFSM));
		level.RestartLevel();

		Assert.False(goal.reached || hole.opened);
		Assert.Equal(Vector3.zero, w.transform.localScale);
		// The crystal returns to the origin it was saved at, with its collider re-enabled and the
		// music playing again.
		Assert.Equal(Vector3.zero, c.transform.position);
		Assert.True(c.collider.enabled && music.isPlaying);
	}

	// A block in front of the beams, with one holder of counter marks.
	MeltingBlock Block(int hits)
	{
		GameObject go = Make("Block", typeof(MeltingBlock), typeof(MeltingBoxGameState), typeof(BoxCollider));
		go.tag = "Laser Reactor";
		go.transform.position = new Vector3(0, 0, 5);
		((BoxCollider)go.collider).size = new Vector3(5, 1, 1);
		MeltingBlock b = go.GetComponent<MeltingBlock>();
		go.GetComponent<MeltingBoxGameState>().meltingBlock = b;
		b.meltingHits = hits;
		b.explosionPosition = go.transform;
		b.explosionObject = new GameObject("Explosion");
		b.explosionObject.AddComponent<Animation>();
		b.hideonDie = new GameObject("Look");
		b.laserCollider = go.collider;
		b.CounterMesh = new Mesh();
		b.ActiveCounterColor = Color.red;
		b.counterHolders = new[] { new GameObject("Holder").transform };
		for (int i = 0; i < hits; i++)
			new GameObject("Mark" + i).AddComponent<MeshRenderer>().transform.parent = b.counterHolders[0];
		b.fsm = Scene.Fsm(go, "RESTARTLEVEL");
		b.explosionNotification = Scene.Notification();
		go.SetActive(true);
		Frames(1);
		// Hits count only from here, after the first frame has run.
		b.enableHits = true;
		return b;
	}

	static string Marks(MeltingBlock b)
	{
		// Mark i reads 1 when its colour equals ActiveCounterColor; with two marks, "10" means the
		// first is lit and the second is not.
		return string.Concat(Enumerable.Range(0, b.meltingHits).Select(i => b.counterHolders[0].GetChild(i).renderer.material.color == b.ActiveCounterColor ? 1 : 0));
	}

	[Fact]
	public void AMeltingBlockBreaksUnderEnoughBeamsAtOnceAndARestartRebuildsIt()
	{
		MeltingBlock b = Block(2);
		level.SaveInitialLevelState();
		Scene.Beam(0);
		Frames(15);
		// One beam for 15 frames lights one of the two marks without breaking the block.
		Assert.Equal("10", Marks(b));
		Assert.True(b.hideonDie.activeSelf);

		Scene.Beam(1);
		Frames(2);
		GameObject fx = b.transform.GetChild(0).gameObject;
		// The second beam makes two at once, enough for meltingHits 2: the explosion child shows,
		// the look hides and the laser collider turns off.
		Assert.True(fx.activeSelf && !b.hideonDie.activeSelf && !b.laserCollider.enabled);
		Assert.Equal("explosion", fx.animation.lastPlayed);
		Assert.NotNull(GameObject.Find("GAMEPAD NOTIFICATION PLAYER"));
		level.RestartLevel();

		Assert.True(!fx.activeSelf && b.hideonDie.activeSelf && b.laserCollider.enabled);
		// The restart unlights both marks and makes the block whole again.
		Assert.Equal("00", Marks(b));
		Assert.Equal("R", Scene.States(b.fsm));
	}

	[Fact]
	public void TwoBeamsBreakAOneHitMeltingBlock()
	{
		MeltingBlock b = Block(1);
		Scene.Beam(0);
		Scene.Beam(1);
		Frames(2);
		// A one-hit block also breaks under two beams, so more beams than needed still break it.
		Assert.False(b.hideonDie.activeSelf);
	}

	// Beams hit together, then some go away or come: the marks lit are those of the beams hitting.
	[Theory]
	[InlineData(3, 1, "1000")]
	[InlineData(2, 0, "0000")]
	[InlineData(3, 2, "1100")]
	[InlineData(1, 3, "1110")]
	public void AMeltingBlocksMarksFollowTheBeamsAsTheyRiseAndFall(int before, int after, string marks)
	{
		MeltingBlock b = Block(4);
		// The beams stand at x = -1, 0 and 1, and the first "before" of them, then the first
		// "after", are switched on.
		GameObject[] beams = Enumerable.Range(-1, 3).Select(x => Scene.Beam(x)).ToArray();
		for (int i = 0; i < 3; i++)
			beams[i].SetActive(i < before);
		Frames(15);
		for (int i = 0; i < 3; i++)
			beams[i].SetActive(i < after);
		Frames(15);
		// The marks match the beams hitting after the change: row (1, 3) rises to three of four,
		// "1110", and row (2, 0) falls to none.
		Assert.Equal(marks, Marks(b));
	}
}
