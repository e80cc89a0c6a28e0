using System.Linq;
using UnityEngine;
using Xunit;

// Level restarts through Level and the ObjectGameState objects, and the melting block they restore.
public class RestartTests : GameTest
{
	readonly Level level;
	readonly Transform player;

	public RestartTests() { level = Scene.Level(); player = Scene.Player(); }

	// The level FSM: on RESTARTLEVEL it runs the restore between the checkpoint colliders' switches.
	void Restartable()
	{
		PlayMakerFSM fsm = level.LevelFSM;
		fsm.Fsm.AddState("Playing");
		fsm.Fsm.AddState("Restart");
		fsm.Fsm.AddState("End");
		fsm.Fsm.AddGlobalTransition("RESTARTLEVEL", "Restart");
		fsm.Fsm.AddGlobalTransition("ENDLEVEL", "End");
		Scene.On(fsm, "Restart", () => {
			level.DisableCheckpointColliders();
			level.RestoreInitialLevelState();
			level.EnableCheckpointColliders();
		});
	}

	[Fact]
	public void ARestartPutsButtonsFsmsTransformsAndCollidersBack()
	{
		Restartable();
		PlayMakerFSM e = Scene.Element("e");
		GameObject go = Make("Button", typeof(PressButton), typeof(ButtonGameState), typeof(BoxCollider));
		go.collider.isTrigger = true;
		PressButton b = go.GetComponent<PressButton>();
		b.Type = AbstractPressButton.ButtonType.Toggle;
		b.ActivateElementLines = new[] { Scene.Line(e) };
		PlayMakerFSM bf = Scene.Fsm(go, "RESTARTLEVEL");
		go.SetActive(true);
		b.Init();
		GameObject box = Make("Box", typeof(TransformGameState), typeof(BoxCollider));
		box.transform.position = new Vector3(5, 0, 0);
		TransformGameState ts = box.GetComponent<TransformGameState>();
		ts.saveTransform = ts.saveRotation = true;
		box.SetActive(true);
		GameObject door = Make("Door", typeof(FSMGameState), typeof(BoxCollider));
		door.transform.position = new Vector3(-5, 0, 0);
		door.GetComponent<FSMGameState>().fsm = Scene.Fsm(door, "RESTARTLEVEL");
		door.collider.enabled = false;
		door.SetActive(true);
		Frames(1);
		level.SaveInitialLevelState();

		player.position = go.transform.position;
		Frames(1);
		Assert.True(b.isActive);
		box.transform.position = Vector3.one;
		box.transform.rotation = Quaternion.Euler(0, 45, 0);
		box.collider.enabled = false;
		door.collider.enabled = true;
		level.RestartLevel();

		Assert.False(b.isActive);
		Assert.Equal("RESTARTLEVEL", bf.Fsm.ActiveStateName);
		Assert.Equal(2, e.Fsm.Variables.GetFsmInt("Activators").Value);
		Assert.Equal(new Vector3(5, 0, 0), box.transform.position);
		Assert.Equal(Quaternion.identity, box.transform.rotation);
		Assert.True(box.collider.enabled);
		Assert.Equal("RESTARTLEVEL", door.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
		Assert.False(door.collider.enabled);
	}

	[Fact]
	public void ARestartPutsProgrammedElementsBackToTheirInitialStates()
	{
		Restartable();
		GameObject t = Make("Portal", typeof(TeleportStateManager), typeof(TeleportGameState), typeof(AudioSource));
		AdvancedTeleport portal = t.GetComponent<AdvancedTeleport>();
		portal.insideMarker = new GameObject("Marker");
		portal.changeColorSound = t.audio;
		t.GetComponent<TeleportStateManager>().states = new[] { new TeleportState(), new TeleportState { color = AdvancedTeleport.TeleportColor.Red } };
		PlayMakerFSM tf = Scene.Fsm(t, "RESET COLOR", "RESTARTLEVEL");
		GameObject mt = Make("Multi", typeof(MultiTeleportStateManager), typeof(MultiTeleportGameState), typeof(AudioSource));
		MultiTeleport multi = mt.GetComponent<MultiTeleport>();
		multi.insideMarker = new GameObject("Marker");
		mt.GetComponent<MultiTeleportStateManager>().states = new[] { new MultiTeleportState(), new MultiTeleportState { originSymbol = MultiTeleport.TeleportSymbol.Square } };
		Scene.Fsm(mt, "RESET COLOR", "RESTARTLEVEL");
		GameObject o = Make("Orbiter", typeof(ProgrammableOrbiterStateManager), typeof(ProgrammableOrbiterGameState));
		ProgrammableOrbiter orbiter = o.GetComponent<ProgrammableOrbiter>();
		orbiter.target = new GameObject("Body").transform;
		orbiter.angle = 30;
		orbiter.rotationSpeed = 90;
		o.GetComponent<ProgrammableOrbiterStateManager>().states = new[] { new ProgrammableOrbiterState { targetAngle = 30 }, new ProgrammableOrbiterState { behavior = ProgrammableOrbiter.OrbitBehavior.Rotative } };
		GameObject r = Make("Rotator", typeof(ProgrammableRotatorStateManager), typeof(ProgrammableRotatorGameState), typeof(AudioSource));
		ProgrammableRotator rotator = r.GetComponent<ProgrammableRotator>();
		rotator.target = new GameObject("Turned").transform;
		rotator.rotationAxis = Vector3.up;
		rotator.rotationSpeed = 900;
		rotator.changeSound = r.audio;
		rotator.planetNotification = Scene.Notification();
		r.GetComponent<ProgrammableRotatorStateManager>().states = new[] { new ProgrammableRotatorState(), new ProgrammableRotatorState { targetAngle = 90 } };
		GameObject p = Make("Pump", typeof(WaterPumpStateManager), typeof(WaterPumpGameState));
		p.GetComponent<WaterPumpGameState>().manager = p.GetComponent<WaterPumpStateManager>();
		p.GetComponent<WaterPumpStateManager>().states = new[] { new WaterPumpState(), new WaterPumpState { markerLevel = 2 } };
		foreach (GameObject go in new[] { t, mt, o, r, p }) {
			go.transform.position = Vector3.down * 20;
			go.SetActive(true);
		}
		level.isInit = true;
		Frames(1);
		level.SaveInitialLevelState();

		foreach (ObjectStateManager m in new GameObject[] { t, mt, o, r, p }.Select(g => g.GetComponent<ObjectStateManager>()))
			m.SetState(1);
		portal.isActiveOnStart = false;
		portal.Disable();
		Frames(20);
		Assert.Equal(AdvancedTeleport.TeleportColor.Red, portal.FXColor);
		Assert.Equal(1, t.audio.playCount);
		Assert.Equal(1, r.audio.playCount);
		Assert.Equal(90, rotator.angle);
		Assert.NotEqual(30, orbiter.angle);
		level.RestartLevel();

		Assert.True(portal.isActiveOnStart);
		Assert.Equal(AdvancedTeleport.TeleportStatus.Idle, portal.State);
		Assert.Equal(AdvancedTeleport.TeleportColor.Blue, portal.FXColor);
		Assert.Equal("RESTARTLEVEL", tf.Fsm.ActiveStateName);
		Assert.Equal(MultiTeleport.TeleportSymbol.Circle, multi.OriginSymbol);
		Assert.Equal(30, orbiter.angle);
		Assert.Equal(ProgrammableOrbiter.OrbitBehavior.Static, orbiter.behavior);
		Assert.Equal(0, rotator.angle);
		Assert.Equal(Quaternion.identity, rotator.target.localRotation);
		Assert.Equal(0, p.GetComponent<WaterPump>().markerLevel);
	}

	[Fact]
	public void ARestartClosesTheOpenedWormholeAndResetsTheCrystalAndMusic()
	{
		Restartable();
		UserData.LoadUserData();
		GameObject w = Make("Wormhole", typeof(wormhole), typeof(WormholeGameState), typeof(SphereCollider));
		w.transform.position = new Vector3(5, 0, 0);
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
		crossFadeMusic music = m.GetComponent<crossFadeMusic>();
		music.Racks = new[] { new SELSAVIAAudioVolumeRack { source = m.audio, audioChannel = "Music" } };
		m.GetComponent<CrossfadeMusicGameState>().crossFade = music;
		m.SetActive(true);
		level.MusicSource = music;
		Frames(1);
		level.SaveInitialLevelState();
		Assert.Equal(Vector3.zero, w.transform.localScale);

		player.position = c.transform.position;
		Frames(60);
		Assert.True(goal.reached && hole.opened);
		Assert.Equal(Vector3.one, w.transform.localScale);
		player.position = w.transform.position;
		music.Pause();
		Frames(1);
		Assert.True(UserData.IsObjetiveCompleted(1, 1, 1));
		Assert.Equal("End", level.LevelFSM.Fsm.ActiveStateName);
		level.RestartLevel();

		Assert.False(goal.reached || hole.opened);
		Assert.Equal(Vector3.zero, w.transform.localScale);
		Assert.Equal(Vector3.zero, c.transform.position);
		Assert.True(c.collider.enabled);
		Assert.True(music.isPlaying);
	}

	// A block that breaks under two beams at once, with one holder of two counter marks.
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
		b.InactiveCounterColor = Color.black;
		b.counterHolders = new[] { new GameObject("Holder").transform };
		for (int i = 0; i < hits; i++) {
			GameObject mark = new GameObject("Mark" + i);
			mark.AddComponent<MeshRenderer>();
			mark.transform.parent = b.counterHolders[0];
		}
		b.fsm = Scene.Fsm(go, "RESTARTLEVEL");
		b.explosionNotification = Scene.Notification();
		go.SetActive(true);
		Frames(1);
		b.enableHits = true;
		return b;
	}

	static string Marks(MeltingBlock b)
	{
		return string.Join(",", Enumerable.Range(0, b.meltingHits).Select(i => b.counterHolders[0].GetChild(i).renderer.material.color == b.ActiveCounterColor ? 1 : 0));
	}

	[Fact]
	public void AMeltingBlockBreaksUnderEnoughBeamsAtOnceAndARestartRebuildsIt()
	{
		Restartable();
		MeltingBlock b = Block(2);
		level.SaveInitialLevelState();
		Scene.Beam(0);
		Frames(15);
		Assert.Equal("1,0", Marks(b));
		Assert.True(b.hideonDie.activeSelf);

		Scene.Beam(1);
		Frames(2);
		Assert.False(b.hideonDie.activeSelf);
		GameObject fx = b.transform.GetChild(0).gameObject;
		Assert.True(fx.activeSelf);
		Assert.Equal("explosion", fx.animation.lastPlayed);
		Assert.False(b.laserCollider.enabled);
		Assert.NotNull(GameObject.Find("GAMEPAD NOTIFICATION PLAYER"));
		level.RestartLevel();

		Assert.True(b.hideonDie.activeSelf);
		Assert.False(fx.activeSelf);
		Assert.True(b.laserCollider.enabled);
		Assert.Equal("0,0", Marks(b));
		Assert.Equal("RESTARTLEVEL", b.fsm.Fsm.ActiveStateName);
	}

	// Beams hit together, then some go away: the marks lit are those of the beams still hitting.
	[Theory]
	[InlineData(3, 1, "1,0,0,0")]
	[InlineData(2, 0, "0,0,0,0")]
	[InlineData(3, 2, "1,1,0,0")]
	[InlineData(1, 3, "1,1,1,0")]
	public void AMeltingBlocksMarksFollowTheBeamsAsTheyRiseAndFall(int before, int after, string marks)
	{
		MeltingBlock b = Block(4);
		GameObject[] beams = Enumerable.Range(-1, 3).Select(x => Scene.Beam(x)).ToArray();
		for (int i = 0; i < 3; i++)
			beams[i].SetActive(i < before);
		Frames(15);
		for (int i = 0; i < 3; i++)
			beams[i].SetActive(i < after);
		Frames(15);
		Assert.Equal(marks, Marks(b));
	}
}
