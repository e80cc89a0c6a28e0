/*
 * Builds laser puzzle parts from bare GameObjects and steps frames to check beams, reflections and
 * the elements they switch. The helpers make inactive objects with unit box colliders, and beams
 * with their four effect children. They also add a PlayMaker machine whose active state names the
 * last event it got, so State shows what an element was told. Turrets, mirror turrets and splitter
 * towers are checked by their yaw after a known number of 1/30 s frames. State managers, antennas
 * and connectors are checked by the states, materials and poses they set. The last test saves a
 * level's state, changes each element and checks that restoring undoes every change.
 */
using System;
using UnityEngine;
using Xunit;
using Sym = MultiTeleport.TeleportSymbol;
using TB = LaserTurret.TurretBehaviors;

// Lasers: beams, mirrors, splitters, receivers and their towers, turrets, state managers, antennas, connectors, restarts.
public class LaserTests : GameTest
{
	/// <summary>
	/// Receives LaserHit messages, counting them and keeping the last hit info.
	/// </summary>
	class Reactor : MonoBehaviour
	{
		public int hits;
		public LaserHitInfo info;
		void LaserHit(LaserHitInfo i) { hits++; info = i; }
	}

	internal static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	internal static void Near(Vector3 expected, Vector3 actual)
	{
		// Vectors match within 0.001 units; the failure message shows both values.
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	internal static void Angle(float expected, float actual, float within = 0.01f)
	{
		// DeltaAngle makes wrapped angles compare equal, so -45 matches a reading of 315.
		Assert.True(Math.Abs(Mathf.DeltaAngle(expected, actual)) < within, expected + " != " + actual);
	}

	static void Yaw(float expected, Transform t) { Angle(expected, t.localEulerAngles.y); }

	/// <summary>
	/// Unlike Make, the child is active at once and sits on its parent's origin.
	/// </summary>
	internal static Transform Child(Transform parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in types)
			go.AddComponent(t);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go.transform;
	}

	// An inactive object with a unit box collider, for the caller to finish and switch on.
	internal static GameObject Box(string name, Vector3 position, string tag, params Type[] types)
	{
		GameObject go = Make(name, types);
		go.AddComponent<BoxCollider>();
		go.transform.position = position;
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// A wall is switched on at once, ready to block beams.
	/// </summary>
	static GameObject Wall(Vector3 position, string tag = "Untagged")
	{
		GameObject go = Box("wall", position, tag);
		go.SetActive(true);
		return go;
	}

	internal static LaserBeam Beam(string name, Transform parent, Vector3 position, Vector3 forward)
	{
		GameObject go = Make(name, typeof(LineRenderer), typeof(LaserBeam));
		go.transform.parent = parent;
		go.transform.position = position;
		go.transform.forward = forward;
		LaserBeam b = go.GetComponent<LaserBeam>();
		b.Beam = go.GetComponent<LineRenderer>();
		b.BeamLight = Child(go.transform, "light");
		b.BeamParticles = Child(go.transform, "particles");
		b.ParticleTrail = Child(go.transform, "trail");
		b.IdleParticles = Child(go.transform, "idle");
		// The beam is activated only after its line renderer and four effect transforms are set.
		go.SetActive(true);
		return b;
	}

	static Level MakeLevel()
	{
		GameObject go = Make("level", typeof(Level));
		Level level = go.GetComponent<Level>();
		level.blackTexture = new GameObject("black").transform;
		// The level is marked initialised by hand.
		level.isInit = true;
		go.SetActive(true);
		return level;
	}

	// A machine that goes to the state named after each event it gets, as the scenes' machines react to them.
	internal static void Fsm(GameObject go)
	{
		// Each event has a state of the same name, reachable from any state, so the active state
		// name is the last event received, or Idle if none has arrived.
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle");
		foreach (string e in new[] { "ACTIVATE", "DEACTIVATE", "RESTARTLEVEL", "RESET COLOR" }) {
			fsm.Fsm.AddState(e);
			fsm.Fsm.AddGlobalTransition(e, e);
		}
	}

	internal static string State(Component c) { return c.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName; }

	internal static void Nav(GameObject go)
	{
		// Movable elements get a world object with a navigation point, which the tests read
		// through NavOpen.
		go.AddComponent<WorldObject>().navigationPoint = new GameObject("point").AddComponent<NavigationPoint>();
	}

	internal static bool NavOpen(Component c) { return c.GetComponent<WorldObject>().navigationPoint.PointEnabled; }

	internal static AudioSource Sound(Transform parent) { return Child(parent, "sound", typeof(AudioSource)).GetComponent<AudioSource>(); }

	static laserMirror Mirror(Vector3 position, Vector3 normal)
	{
		GameObject go = Box("mirror", position, "Laser Reactor", typeof(laserMirror));
		// A thin box, 0.1 deep along its forward axis, which is set to the mirror normal.
		go.GetComponent<BoxCollider>().size = V(1, 1, 0.1f);
		go.transform.forward = normal;
		laserMirror m = go.GetComponent<laserMirror>();
		// The reflected beam is a child of the mirror.
		m.laser = Beam("reflected", go.transform, position, Vector3.forward).transform;
		go.SetActive(true);
		return m;
	}

	// A receiver whose activator signals a door's machine.
	static LaserActivator Receiver(Vector3 position, out GameObject door)
	{
		GameObject go = Box("receiver", position, "Laser Reactor", typeof(LaserActivator), typeof(MeshRenderer), typeof(ActivatorElement));
		door = new GameObject("door");
		Fsm(door);
		ActivatorElement act = go.GetComponent<ActivatorElement>();
		act.ActivateElementLines = new[] { new TransformArray { elements = new[] { door.transform } } };
		// Init runs after the lines are set, so the door is among its targets.
		act.Init();
		LaserActivator r = go.GetComponent<LaserActivator>();
		r.activator = act;
		// One renderer stands for receiver, torus and anchor, so any of them shows the current
		// material.
		r.receiverRenderer = r.torusRenderer = r.anchorRenderer = go.GetComponent<MeshRenderer>();
		r.onMaterial = new Material();
		r.offMaterial = new Material();
		r.rayHitSound = Sound(go.transform);
		r.rayExitsound = Sound(go.transform);
		go.SetActive(true);
		return r;
	}

	static LaserTurret Turret(TB behavior, bool active, float h)
	{
		// Every turret starts at the normal puzzle speed.
		PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.normal;
		GameObject go = Box("turret", Vector3.zero, "Untagged", typeof(LaserTurret));
		Fsm(go);
		Nav(go);
		LaserTurret t = go.GetComponent<LaserTurret>();
		t.Behavior = behavior;
		t.isActive = active;
		t.HAngle = h;
		t.TurretObject = Child(go.transform, "base");
		t.TurretShooter = Child(t.TurretObject, "shooter");
		t.Beam = Beam("beam", go.transform, Vector3.zero, Vector3.forward);
		t.changeStateSound = Sound(go.transform);
		t.angleStartIndicator = Child(go.transform, "min").gameObject;
		t.angleEndIndicator = Child(go.transform, "max").gameObject;
		// The turret is returned inactive so that each test can set its behaviour fields before
		// Awake.
		return t;
	}

	static MirrorTurret MirrorTurretAt(Vector3 position, float h, float speed)
	{
		GameObject go = Box("mirror turret", position, "Untagged", typeof(MirrorTurret));
		Fsm(go);
		Nav(go);
		MirrorTurret m = go.GetComponent<MirrorTurret>();
		m.HAngle = h;
		m.SearchSpeed = speed;
		m.TurretObject = Child(go.transform, "base");
		m.MirrorObject = Child(m.TurretObject, "mirror");
		m.changeSound = Sound(go.transform);
		return m;
	}

	static laserDifractorTower Tower(Vector3 position, float speed)
	{
		GameObject go = Box("splitter tower", position, "Untagged", typeof(laserDifractorTower));
		Nav(go);
		laserDifractorTower t = go.GetComponent<laserDifractorTower>();
		t.towerGeometry = Child(go.transform, "geometry");
		t.rotationSpeed = speed;
		// The beam is a child of the geometry, so it turns with the tower.
		t.lasers = new[] { Beam("beam", t.towerGeometry, position, Vector3.forward) };
		return t;
	}

	static T Antenna<T>(string name, Sym symbol, params Type[] more) where T : Antenna
	{
		GameObject go = Make(name, typeof(T));
		Fsm(go);
		foreach (Type t in more)
			go.AddComponent(t);
		// The symbol renderer sits at the path that the emitter test later finds it by.
		Transform s = Child(Child(Child(go.transform, "Geometry container"), "antenna"), "symbol", typeof(MeshRenderer));
		s.renderer.sharedMaterial = new Material();
		go.GetComponent<T>().symbol = symbol;
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	[Fact]
	public void BeamIsDrawnToWhatItHitsAndTellsThePlayer()
	{
		LaserBeam beam = Beam("beam", null, Vector3.zero, Vector3.forward);
		// The near wall is on the Avoid Player layer, and the test expects the beam to pass
		// through it.
		Wall(V(0, 0, 2)).layer = LayerMask.NameToLayer("Avoid Player");
		GameObject player = Wall(V(0, 0, 5), "Player");
		Reactor reactor = player.AddComponent<Reactor>();

		Frames(2);

		// The end point is the player box's near face at 4.5; the light sits 0.15 short of it.
		Near(V(0, 0, 4.5f), beam.Beam.positions[1]);
		Near(V(0, 0, 4.35f), beam.BeamLight.position);
		Assert.True(beam.BeamParticles.gameObject.activeSelf);
		Assert.False(beam.IdleParticles.gameObject.activeSelf || beam.ParticleTrail.gameObject.activeSelf);
		// One LaserHit per frame: two frames give two hits.
		Assert.Equal(2, reactor.hits);
		Near(V(0, 0, 4.5f), reactor.info.worldPoint);

		player.collider.enabled = false;
		Frames(1);

		// With nothing hit, the beam runs 500 units and the idle particles show at its end.
		Near(V(0, 0, 500), beam.Beam.positions[1]);
		Near(V(0, 0, 500), beam.IdleParticles.position);
		Assert.True(beam.IdleParticles.gameObject.activeSelf);
		Assert.False(beam.BeamParticles.gameObject.activeSelf);
		// No hit messages arrive once the player's collider is off.
		Assert.Equal(2, reactor.hits);
	}

	[Fact]
	public void LightGoesThroughMirrorsAndSplitterToTheReceiverWhileTheSourceShines()
	{
		MakeLevel();
		GameObject door;
		LaserActivator receiver = Receiver(V(-10, 0, 0), out door);
		GameObject go = Box("splitter", V(-5, 0, 0), "Laser Reactor", typeof(laserDifractor), typeof(MeshRenderer));
		laserDifractor splitter = go.GetComponent<laserDifractor>();
		splitter.laserContainer = Child(go.transform, "lasers").gameObject;
		Beam("split", splitter.laserContainer.transform, V(-5, 0, 0), Vector3.left);
		splitter.receiverRenderer = go.GetComponent<MeshRenderer>();
		splitter.onMaterial = new Material();
		splitter.offMaterial = new Material();
		go.SetActive(true);
		// The source at the origin fires along +z into mirror a at z 5, which turns it to -x
		// toward mirror b. Mirror b sends it along -z into the splitter, whose beam goes along -x
		// to the receiver at x -10.
		laserMirror a = Mirror(V(0, 0, 5), V(-1, 0, -1));
		laserMirror b = Mirror(V(-5, 0, 5), V(1, 0, -1));
		LaserBeam source = Beam("source", null, Vector3.zero, Vector3.forward);

		Frames(10);

		Assert.True(a.laser.gameObject.activeSelf && b.laser.gameObject.activeSelf && splitter.laserContainer.activeSelf);
		Near(Vector3.left, a.laser.forward);
		Near(Vector3.back, b.laser.forward);
		Assert.Same(splitter.onMaterial, splitter.receiverRenderer.sharedMaterial);
		Assert.True(receiver.isActivated);
		Assert.Same(receiver.onMaterial, receiver.anchorRenderer.sharedMaterial);
		Assert.Equal("ACTIVATE", State(door.transform));
		// The hit sound plays once, not once per frame.
		Assert.Equal(1, receiver.rayHitSound.playCount);

		source.gameObject.SetActive(false);
		Frames(10);

		// With the source off, every reflected and split beam goes dark and the door gets
		// DEACTIVATE.
		Assert.False(a.laser.gameObject.activeSelf || b.laser.gameObject.activeSelf || splitter.laserContainer.activeSelf);
		Assert.Same(splitter.offMaterial, splitter.receiverRenderer.sharedMaterial);
		Assert.False(receiver.isActivated);
		Assert.Same(receiver.offMaterial, receiver.anchorRenderer.sharedMaterial);
		Assert.Equal("DEACTIVATE", State(door.transform));
		Assert.Equal(1, receiver.rayExitsound.playCount);
	}

	[Fact]
	public void SpottedReceiverTowerStartsLitQuietlyAndGoesOutWhenItsFirstBeamLeaves()
	{
		MakeLevel();
		GameObject door;
		LaserActivator receiver = Receiver(V(0, 0, 5), out door);
		GameObject go = Make("tower", typeof(LaserActivatorTower), typeof(MeshRenderer));
		LaserActivatorTower tower = go.GetComponent<LaserActivatorTower>();
		tower.activatorScript = receiver;
		// A spotted tower starts with its receiver on.
		tower.spotted = true;
		tower.BehaviorOnMaterial = new Material();
		tower.BehaviorOffMaterial = new Material();
		tower.BehaviorOnSound = Sound(go.transform);
		tower.BehaviorOffSound = Sound(go.transform);
		tower.doorRenderer = go.GetComponent<MeshRenderer>();
		go.SetActive(true);

		Frames(3);

		Assert.Same(tower.BehaviorOffMaterial, tower.doorRenderer.sharedMaterial);
		Assert.Same(tower.BehaviorOnMaterial, receiver.receiverRenderer.sharedMaterial);
		Assert.True(receiver.isActivated);
		// It starts lit without sending anything to the door.
		Assert.Equal("Idle", State(door.transform));

		LaserBeam beam = Beam("beam", null, Vector3.zero, Vector3.forward);
		// A real beam arriving keeps the receiver on.
		Frames(3);
		Assert.True(receiver.isActivated);
		beam.gameObject.SetActive(false);
		Frames(3);

		// When that first beam leaves, the receiver goes out with the off sound and DEACTIVATE,
		// and the on sound never plays.
		Assert.False(receiver.isActivated);
		Assert.Same(tower.BehaviorOffMaterial, receiver.torusRenderer.sharedMaterial);
		Assert.Equal(1, tower.BehaviorOffSound.playCount);
		Assert.Equal(0, tower.BehaviorOnSound.playCount);
		Assert.Equal("DEACTIVATE", State(door.transform));
	}

	/// <summary>
	/// For each mount type: the sensor height, whether the tower collider ends up on, and the
	/// tower's x offset; only GroundTower uses the standing anchor mesh.
	/// </summary>
	[Theory]
	[InlineData(LaserActivatorTower.ActivatorType.GroundTower, 0.5f, true, 0f)]
	[InlineData(LaserActivatorTower.ActivatorType.Wall, 0f, false, 0.5f)]
	[InlineData(LaserActivatorTower.ActivatorType.ExternalWall, 0f, false, -0.5f)]
	[InlineData(LaserActivatorTower.ActivatorType.Grounded, 0f, true, 0f)]
	public void ReceiverTowerRebuildsItsMeshesPerMount(LaserActivatorTower.ActivatorType type, float sensorY, bool collider, float towerX)
	{
		GameObject go = Make("tower", typeof(LaserActivatorTower), typeof(BoxCollider));
		LaserActivatorTower t = go.GetComponent<LaserActivatorTower>();
		t.activatorType = type;
		t.OnlyActivator = true;
		t.ActivatorOffMaterial = new Material();
		t.activatorAnchorMesh = new Mesh();
		t.wallActivatorAnchorMesh = new Mesh();
		foreach (string part in new[] { "anchor", "receiver", "torus", "door" })
			typeof(LaserActivatorTower).GetField(part + "MeshContainer").SetValue(t, Child(go.transform, part, typeof(MeshFilter), typeof(MeshRenderer)));
		t.ActivatorSensor = Child(go.transform, "sensor");
		t.ReceiverTransform = Child(go.transform, "receiver");
		t.TowerTransform = Child(go.transform, "tower");
		// The collider starts in the opposite state, so the assert shows that UpdateMeshes set it.
		go.collider.enabled = !collider;

		t.UpdateMeshes();

		Mesh anchor = type == LaserActivatorTower.ActivatorType.GroundTower ? t.activatorAnchorMesh : t.wallActivatorAnchorMesh;
		Assert.Same(anchor, t.anchorMeshContainer.GetComponent<MeshFilter>().mesh);
		Assert.Same(t.ActivatorOffMaterial, t.doorMeshContainer.renderer.sharedMaterial);
		Assert.Equal(sensorY, t.ActivatorSensor.localPosition.y);
		Assert.Equal(towerX, t.TowerTransform.localPosition.x);
		// Wall mounts are turned 90 degrees about z; the others stay upright.
		Angle(towerX == 0 ? 0 : 90, t.TowerTransform.localEulerAngles.z);
		Assert.Equal(collider, go.collider.enabled);
	}

	[Theory]
	[InlineData(PuzzleConfig.PuzzleGameSpeed.normal, 30f)]
	[InlineData(PuzzleConfig.PuzzleGameSpeed.superSlow, 19.5f)]
	public void RotatingTurretTurnsAtThePuzzleSpeedAndStopsOnItsSteps(PuzzleConfig.PuzzleGameSpeed speed, float after10)
	{
		MakeLevel();
		LaserTurret t = Turret(TB.Rotating, true, 0);
		t.rotationSpeed = 90;
		t.AngleStep = 45;
		t.StepTime = 0.5f;
		t.gameObject.SetActive(true);
		// The speed is set after activation, and the turn follows it.
		PuzzleConfig.PuzzleSpeed = speed;

		Frames(10);
		// At normal speed, 90 degrees/s for 10 frames of 1/30 s gives 30; super slow gives 19.5,
		// which is 0.65 of that.
		Yaw(after10, t.TurretObject);
		Frames(15);
		// By frame 25 both speeds have reached the 45 degree step and hold there, and the beam
		// follows the turret.
		Yaw(45, t.TurretObject);
		Near(Quaternion.Euler(0, 45, 0) * Vector3.forward, t.Beam.transform.forward);
		// The speed is restored for later tests.
		PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.normal;
	}

	/// <summary>
	/// At 80 degrees/s each frame adds 2.67, so the turret passes 30 at frame 12 and is held at 30.
	/// With no step it turns back at once: 8 frames × 2.67 = 21.33, down to 8.667. With a 90 degree
	/// step it waits 0.5 s at 30. In both cases the speed is negative afterwards.
	/// </summary>
	[Theory]
	[InlineData(0f, 8.667f)]
	[InlineData(90f, 30f)]
	public void PingPongTurretReversesAtItsLimitsAndPausesThereWithSteps(float step, float after20)
	{
		MakeLevel();
		LaserTurret t = Turret(TB.PingPong, true, 0);
		t.rotationSpeed = 80;
		t.PingPongMinHAngle = -30;
		t.PingPongMaxHAngle = 30;
		t.AngleStep = step;
		t.StepTime = 0.5f;
		t.gameObject.SetActive(true);

		Frames(20);

		Angle(after20, t.TurretObject.localEulerAngles.y, 0.05f);
		Assert.True(t.rotationSpeed < 0);
	}

	[Fact]
	public void TurretSwitchedOnSweepsToItsAngleShowsItsLimitsAndSwitchedOffTurnsFixed()
	{
		MakeLevel();
		LaserTurret t = Turret(TB.PingPong, false, 30);
		t.PingPongMinHAngle = -45;
		t.PingPongMaxHAngle = 45;
		t.SearchSpeed = 90;
		t.gameObject.SetActive(true);
		Frames(2);
		// While inactive it stays at yaw 0, despite its HAngle of 30.
		Yaw(0, t.TurretObject);

		t.isActive = true;
		t.SearchTargetFromActivation();
		t.UpdateAngleIndicators();
		// Activation plays the state sound once and shows the limit markers at -45 and 45.
		Assert.Equal(1, t.changeStateSound.playCount);
		Assert.True(t.angleStartIndicator.activeSelf && t.angleEndIndicator.activeSelf);
		Yaw(-45, t.angleStartIndicator.transform);
		Yaw(45, t.angleEndIndicator.transform);
		Frames(5);
		// Searching at 90 degrees/s, five frames give 15 degrees, with the shooter pitched to 285.
		Yaw(15, t.TurretObject);
		Angle(285, t.TurretShooter.localEulerAngles.x);
		Frames(30);
		// It reaches 30 by frame 10 and levels the shooter.
		Yaw(30, t.TurretObject);
		Angle(0, t.TurretShooter.localEulerAngles.x);
		Assert.False(t.IsSearchingTarget);

		t.SearchTargetFromDeactivation();
		// Deactivation sweeps back to 0, sets the behaviour to Fixed and points the beam straight
		// up.
		Frames(40);
		Assert.Equal(TB.Fixed, t.Behavior);
		Yaw(0, t.TurretObject);
		Near(Quaternion.Euler(-90, 0, 0) * Vector3.forward, t.Beam.transform.forward);
	}

	[Fact]
	public void TargetedTurretAimsAtItsTarget()
	{
		LaserTurret t = Turret(TB.Targeted, true, 0);
		t.ControlTarget = new GameObject("target").transform;
		t.ControlTarget.position = V(5, 0, 5);
		t.gameObject.SetActive(true);

		Frames(1);

		// The target at (5, 0, 5) lies at 45 degrees.
		Yaw(45, t.TurretObject);
		Near(V(1, 0, 1).normalized, t.Beam.transform.forward);
	}

	[Fact]
	public void MirrorTurretAndSplitterTowerTurnSmoothlyAndSnapOnUpdateOrientation()
	{
		MirrorTurret m = MirrorTurretAt(V(10, 0, 0), 90, 90);
		m.gameObject.SetActive(true);
		laserDifractorTower tower = Tower(Vector3.zero, 45);
		tower.diagonalOrientation = true;
		tower.gameObject.SetActive(true);
		Wall(V(0, 0, 3));
		Frames(1);
		// The mirror turret starts at its HAngle.
		Yaw(90, m.TurretObject);

		m.SearchTargetFromActivation();
		Frames(15);
		Yaw(45, m.TurretObject);
		// The mirror is halfway after 15 frames at 90 degrees/s; the tower has turned at 45
		// degrees/s for 16 frames, which gives 24 degrees.
		Yaw(24, tower.towerGeometry);
		Frames(20);
		Yaw(90, m.TurretObject);
		// They end at 90 and 45 degrees.
		Assert.False(m.IsSearchingTarget);
		Yaw(45, tower.towerGeometry);
		// Turned diagonally, the tower's beam misses the wall at z 3 and runs 500 units.
		Near(V(0, 0, 500), tower.lasers[0].Beam.positions[1]);

		tower.diagonalOrientation = false;
		tower.UpdateOrientation();
		// UpdateOrientation snaps the tower straight, and the beam stops at the wall's face at
		// 2.5.
		Yaw(0, tower.towerGeometry);
		Near(V(0, 0, 2.5f), tower.lasers[0].Beam.positions[1]);
	}

	[Fact]
	public void SwitchChangesTurretMirrorSplitterAndAntennaThroughTheirStateManagersAndBack()
	{
		LaserTurret turret = Turret(TB.Fixed, true, 0);
		LaserTurretStateManager tm = turret.gameObject.AddComponent<LaserTurretStateManager>();
		// State 1 turns the turret to 90; the high search speeds finish every move within the
		// frames run.
		tm.states = new[] { new LaserTurretState { SearchSpeed = 900 }, new LaserTurretState { HAngle = 90, SearchSpeed = 900 } };
		MirrorTurret mirror = MirrorTurretAt(V(5, 0, 0), 0, 900);
		LaserMirrorStateManager mm = mirror.gameObject.AddComponent<LaserMirrorStateManager>();
		mm.states = new[] { new LaserMirrorState(), new LaserMirrorState { hAngle = 90 } };
		laserDifractorTower tower = Tower(V(10, 0, 0), 450);
		LaserDifractorStateManager dm = tower.gameObject.AddComponent<LaserDifractorStateManager>();
		dm.states = new[] { new LaserDifractorState(), new LaserDifractorState { diagonal = true } };
		Component[] movable = { turret, mirror, tower };
		foreach (Component c in movable)
			c.gameObject.SetActive(true);
		EmitterAntenna emitter = Antenna<EmitterAntenna>("emitter", Sym.Square);
		ReceiverAntenna antenna = Antenna<ReceiverAntenna>("receiver", Sym.Circle, typeof(AntennaStateManager));
		AntennaStateManager am = antenna.GetComponent<AntennaStateManager>();
		am.States = new[] { new AntennaState { symbol = Sym.Circle }, new AntennaState { symbol = Sym.Square } };
		BehaviorChangerElement changer = new GameObject("switch").AddComponent<BehaviorChangerElement>();
		ObjectStateManager[] managers = { tm, mm, dm, am };
		// Each manager gets one line and one change to state 1.
		changer.ActivateElementLines = new[] { new TransformArray { elements = Array.ConvertAll(managers, s => s.transform) } };
		changer.behaviorsChange = Array.ConvertAll(managers, s => new ChangeBehavior { manager = s, changeToState = 1 });
		Frames(1);
		// Init runs after one frame, when every object has been through Start.
		changer.Init();
		// With the emitter on, an antenna switched to its Square symbol gets ACTIVATE.
		emitter.ActivateDestination();

		changer.Activate();
		Frames(20);

		Yaw(90, turret.TurretObject);
		Assert.Equal(1, turret.changeStateSound.playCount);
		Yaw(90, mirror.TurretObject);
		Assert.Equal(1, mirror.changeSound.playCount);
		// The tower's diagonal state gives 45 degrees.
		Yaw(45, tower.towerGeometry);
		Assert.Equal(Sym.Square, antenna.symbol);
		Assert.Equal("ACTIVATE", State(antenna));

		changer.Deactivate();
		Frames(50);

		// Deactivate returns every manager to state 0 and every pose to 0; the antenna, back on
		// Circle, gets DEACTIVATE.
		Assert.Equal(new[] { 0, 0, 0, 0 }, Array.ConvertAll(managers, s => s.CurrentState));
		Yaw(0, turret.TurretObject);
		Yaw(0, mirror.TurretObject);
		Yaw(0, tower.towerGeometry);
		Assert.Equal("DEACTIVATE", State(antenna));

		// Movable elements keep their navigation point closed while their collider is on.
		foreach (Component c in movable) {
			// With its collider on, an element's navigation point is closed; after the collider is
			// turned off and one frame runs, it is open.
			Assert.False(NavOpen(c));
			c.collider.enabled = false;
		}
		Frames(1);
		Assert.True(Array.TrueForAll(movable, NavOpen));
	}

	[Fact]
	public void ConnectorsAreBuiltFromTheirMeshesForTheirShape()
	{
		Connector c = Make("connector", typeof(Connector)).GetComponent<Connector>();
		c.connectorMesh = new Mesh();
		c.OffMaterial = new Material();
		c.orientation = Connector.ConnectorOrientation.Vertical;
		c.align = Connector.ConnectorAlign.Align1_4;
		Transform[] segments = new Transform[4];
		for (int i = 0; i < 4; i++)
			segments[i] = Child(Child(c.transform, "Mesh" + (i + 1) + "Container"), "Mesh" + (i + 1), typeof(MeshFilter), typeof(MeshRenderer));

		c.buildConnector();
		// Building twice gives the same result as building once.
		c.buildConnector();

		for (int i = 0; i < 4; i++) {
			Assert.Same(c.connectorMesh, segments[i].GetComponent<MeshFilter>().mesh);
			Assert.Same(c.OffMaterial, segments[i].renderer.sharedMaterial);
			// Align1_4 vertical puts the four segments 0.25 apart at y -0.875, -0.625, -0.375 and
			// -0.125, at x -0.25 and z -0.5, each turned -90 degrees about x.
			Near(V(-0.25f, -0.875f + i * 0.25f, -0.5f), segments[i].parent.localPosition);
			Near(Quaternion.AngleAxis(-90, Vector3.right) * Vector3.up, segments[i].parent.up);
		}

		Connector2 c2 = Make("connector2", typeof(Connector2)).GetComponent<Connector2>();
		c2.straighMesh = new Mesh();
		c2.meshFilter = Child(c2.transform, "mesh", typeof(MeshFilter)).GetComponent<MeshFilter>();
		c2.orientation = Connector2.ConnectorOrientation.Vertical;
		c2.align = Connector2.ConnectorAlign.Align3_4;

		c2.buildConnector();

		Assert.Same(c2.straighMesh, c2.meshFilter.mesh);
		// Align3_4 vertical puts Connector2's single mesh at (0.25, -0.5, -0.5), facing back along
		// -z.
		Near(V(0.25f, -0.5f, -0.5f), c2.meshFilter.transform.localPosition);
		Near(Quaternion.Euler(180, 0, 0) * Vector3.forward, c2.meshFilter.transform.forward);
	}

	[Fact]
	public void EmitterPowersTheReceiversOfItsSymbolAndAntennasShowTheirSymbol()
	{
		EmitterAntenna emitter = Antenna<EmitterAntenna>("emitter", Sym.Square);
		ReceiverAntenna same = Antenna<ReceiverAntenna>("same", Sym.Square);
		ReceiverAntenna other = Antenna<ReceiverAntenna>("other", Sym.Circle);
		GameObject go = Make("satellite", typeof(ReceiverAntenna), typeof(Satellite));
		Fsm(go);
		Satellite satellite = go.GetComponent<Satellite>();
		satellite.symbol = Sym.Pentagon;
		satellite.symbolMeshes = new[] { Child(go.transform, "symbol", typeof(MeshRenderer)).GetComponent<MeshRenderer>() };
		satellite.symbolMeshes[0].enabled = false;
		go.SetActive(true);
		Frames(1);

		Material m = emitter.transform.Find("Geometry container/antenna/symbol").renderer.sharedMaterial;
		// The emitter gets its own material named "Custom symbol", with both textures offset to
		// its Square tile, a quarter-size tile.
		Assert.Equal("Custom symbol", m.name);
		Assert.Equal(new Vector2(0.25f, 0.75f), m.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.25f, 0.75f), m.GetTextureOffset("_SelfIlumn"));
		Assert.Equal(new Vector2(0.25f, 0.25f), m.GetTextureScale("_MainTex"));
		// The satellite forces its receiver to Pentagon and turns its symbol meshes on.
		Assert.Equal(Sym.Pentagon, go.GetComponent<ReceiverAntenna>().symbol);
		Assert.True(satellite.symbolMeshes[0].enabled);
		Assert.Equal(new Vector2(0.25f, 0.5f), satellite.symbolMeshes[0].sharedMaterial.GetTextureOffset("_MainTex"));

		emitter.ActivateDestination();
		Assert.Equal("ACTIVATE", State(same));
		emitter.DeactivateDestination();
		Assert.Equal("DEACTIVATE", State(same));
		// The Circle antenna gets nothing.
		Assert.Equal("Idle", State(other));
	}

	[Fact]
	public void LevelRestartPutsEachElementBackToItsSavedState()
	{
		OrbitMouse orbit = Make("camera", typeof(OrbitMouse)).GetComponent<OrbitMouse>();
		orbit.target = Make("world", typeof(CubeWorld)).transform;
		orbit.SubCameras = new Subcamera[0];
		orbit.enabled = false;
		orbit.gameObject.SetActive(true);
		Level level = MakeLevel();
		LaserTurret turret = Turret(TB.Fixed, true, 0);
		turret.gameObject.AddComponent<LaserTurretStateManager>().states = new[] { new LaserTurretState() };
		turret.gameObject.AddComponent<LasertTurretGameState>();
		MirrorTurret mirror = MirrorTurretAt(V(5, 0, 0), 0, 90);
		mirror.gameObject.AddComponent<LaserMirrorStateManager>().states = new[] { new LaserMirrorState { hAngle = 30 } };
		mirror.gameObject.AddComponent<MirrorGameState>();
		LightBarrierEmitter barrier = LightBarrierTests.Barrier(LightBarrierEmitter.BeamType.LockAll);
		GameObject door;
		LaserActivator receiver = Receiver(V(0, 10, 0), out door);
		GameObject t = Make("tower", typeof(LaserActivatorTower), typeof(MeshRenderer), typeof(BehaviorChangerElement), typeof(LaserActivatorGameState));
		LaserActivatorTower tower = t.GetComponent<LaserActivatorTower>();
		tower.activatorScript = receiver;
		tower.doorRenderer = t.GetComponent<MeshRenderer>();
		BehaviorChangerElement changer = t.GetComponent<BehaviorChangerElement>();
		changer.ActivateElementLines = new TransformArray[0];
		GameObject s = Make("satellite", typeof(ReceiverAntenna), typeof(Satellite), typeof(SatelliteGameState));
		s.GetComponent<Satellite>().symbolMeshes = new MeshRenderer[0];
		GameObject c1 = Make("connector", typeof(Connector), typeof(ConnectorGameState));
		GameObject c2 = Make("connector2", typeof(Connector2), typeof(Connector2GameState));
		GameObject c3 = Make("simple", typeof(SimpleConnector), typeof(SimpleConnectorGameState));
		c3.GetComponent<SimpleConnectorGameState>().connector = c3.GetComponent<SimpleConnector>();
		foreach (GameObject p in new[] { t, s, c1, c2, c3 })
			Fsm(p);
		Component[] restarted = { turret, mirror, barrier, tower, s.transform, c1.transform, c2.transform, c3.transform };
		foreach (Component c in restarted)
			c.gameObject.SetActive(true);
		Frames(1);
		// The initial state is saved after one frame, when every element has started.
		level.SaveInitialLevelState();

		// Every element is then changed away from the saved state, and each machine is set back to
		// Idle.
		turret.isActive = false;
		turret.HAngle = 60;
		turret.InitPosition();
		mirror.HAngle = 80;
		mirror.InitPosition();
		barrier.activeOnStart = true;
		barrier.updateEmitter();
		receiver.StartOn();
		changer.isActive = true;
		s.GetComponent<Satellite>().activeOnStart = c1.GetComponent<Connector>().activeOnStart = true;
		c2.GetComponent<Connector2>().activeOnStart = c3.GetComponent<SimpleConnector>().activeOnStart = true;
		foreach (Component c in restarted)
			c.GetComponent<PlayMakerFSM>().Fsm.SetState("Idle");

		level.RestoreInitialLevelState();

		// Restoring brings back the active turret at 0, the mirror at its state's 30, the barrier
		// off, and the receiver and changer off. It also sets every activeOnStart to false and
		// sends RESTARTLEVEL to each machine.
		Assert.True(turret.isActive);
		Yaw(0, turret.TurretObject);
		Yaw(30, mirror.TurretObject);
		Assert.False(barrier.activeOnStart || barrier.Beams[0].gameObject.activeSelf);
		Assert.False(receiver.isActivated || changer.isActive);
		Assert.False(s.GetComponent<Satellite>().activeOnStart || c1.GetComponent<Connector>().activeOnStart
			|| c2.GetComponent<Connector2>().activeOnStart || c3.GetComponent<SimpleConnector>().activeOnStart);
		foreach (Component c in restarted)
			Assert.Equal("RESTARTLEVEL", State(c));
	}
}
