using System;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using T = AbstractPressButton.ButtonType;

// Buttons, activator elements, trigger volumes and gates, with the target FSMs a scene gives them.
public class ButtonTests : GameTest
{
	readonly Transform player;

	public ButtonTests() { player = Scene.Player(); }

	static PressButton Button(T type, float delay, TransformArray line, bool active = false)
	{
		GameObject go = Make("Button", typeof(PressButton), typeof(BoxCollider));
		go.collider.isTrigger = true;
		PressButton b = go.GetComponent<PressButton>();
		b.Type = type;
		b.timeBetweenElementActivation = delay;
		b.timedButtonTime = 1;
		b.ActivateElementLines = new[] { line };
		b.isActive = active;
		go.SetActive(true);
		b.Init();
		return b;
	}

	void Step(Component on) { player.position = on == null ? Vector3.up * 50 : on.transform.position; Frames(1); }

	[Fact]
	public void SteppingOnAButtonActivatesEachLineOneElementAfterAnother()
	{
		PlayMakerFSM a = Scene.Element("a"), b = Scene.Element("b"), c = Scene.Element("c");
		PressButton btn = Button(T.Activator, 0.1f, Scene.Line(a, b));
		btn.ActivateElementLines = new[] { Scene.Line(a, b), Scene.Line(c) };
		btn.Init();

		Step(btn);
		Assert.Equal("ACTIVATE,Idle,ACTIVATE", Scene.States(a, b, c));
		Frames(4);
		Assert.Equal("ACTIVATE,ACTIVATE,ACTIVATE", Scene.States(a, b, c));
	}

	[Theory]
	[InlineData(T.Activator, "ACTIVATE,ACTIVATE,ACTIVATE")]
	[InlineData(T.Hold, "ACTIVATE,DEACTIVATE,ACTIVATE")]
	[InlineData(T.InverseHold, "DEACTIVATE,ACTIVATE,DEACTIVATE")]
	[InlineData(T.Toggle, "ACTIVATE,ACTIVATE,DEACTIVATE")]
	public void EachButtonTypeSwitchesItsLineOnEnterAndExit(T type, string seen)
	{
		PlayMakerFSM e = Scene.Element("e");
		PressButton b = Button(type, 0, Scene.Line(e));
		string s = "";
		foreach (Component on in new Component[] { b, null, b }) {
			Step(on);
			s += (s == "" ? "" : ",") + e.Fsm.ActiveStateName;
		}
		Assert.Equal(seen, s);
	}

	[Fact]
	public void ATimedButtonSwitchesOffWhenItsTimeRunsOutAtThePuzzleSpeed()
	{
		PlayMakerFSM e = Scene.Element("e");
		PressButton b = Button(T.Timed, 0, Scene.Line(e));
		PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.superSlow;
		try {
			Step(b);
			Step(null);
			Frames(30);
			Assert.Equal("ACTIVATE", e.Fsm.ActiveStateName);
			Assert.InRange(b.TimeConsumed, 0.6f, 0.72f);
			Frames(20);
		} finally {
			PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.normal;
		}
		Assert.Equal("DEACTIVATE", e.Fsm.ActiveStateName);
		Assert.False(b.IsActive);
	}

	// The timer runs for an inactive InverseTimed button and for a Loop button (which ignores presses),
	// from its start offset; at expiry it switches the lines the other way.
	[Theory]
	[InlineData(T.InverseTimed, true, 0f, "DEACTIVATE,DEACTIVATE,ACTIVATE")]
	[InlineData(T.Loop, false, 0f, "Idle,Idle,ACTIVATE")]
	[InlineData(T.Loop, false, 0.5f, "Idle,ACTIVATE,DEACTIVATE")]
	public void InverseTimedAndLoopButtonsSwitchAtExpiry(T type, bool active, float offset, string seen)
	{
		PlayMakerFSM e = Scene.Element("e");
		GameObject go = Make("Button", typeof(PressButton), typeof(BoxCollider));
		go.collider.isTrigger = true;
		PressButton b = go.GetComponent<PressButton>();
		b.Type = type;
		b.isActive = active;
		b.timedButtonTime = 1;
		b.loopButtonStartOffset = offset;
		b.ActivateElementLines = new[] { Scene.Line(e) };
		go.SetActive(true);
		b.Init();

		Step(b);
		string s = e.Fsm.ActiveStateName;
		Step(null);
		Frames(22);
		s += "," + e.Fsm.ActiveStateName;
		Frames(30);
		Assert.Equal(seen, s + "," + e.Fsm.ActiveStateName);
	}

	[Fact]
	public void ButtonsAndActivatorsRegisterWithTheirTargetsCounters()
	{
		PlayMakerFSM e = Scene.Element("e");
		Button(T.Hold, 0, Scene.Line(e));
		Button(T.Toggle, 0, Scene.Line(e), true);
		ActivatorElement act = new GameObject("Activator").AddComponent<ActivatorElement>();
		act.ActivateElementLines = new[] { Scene.Line(e) };
		act.isActive = true;
		act.Init();

		Assert.Equal(3, e.Fsm.Variables.GetFsmInt("Activators").Value);
		Assert.Equal(2, e.Fsm.Variables.GetFsmInt("ActivatorsActive").Value);
	}

	static T2 BehaviorButton<T2>(T type, ObjectStateManager manager, int state, params BehaviorButton[] others) where T2 : BehaviorButton
	{
		GameObject go = Make(typeof(T2).Name, typeof(T2), typeof(BoxCollider));
		go.collider.isTrigger = true;
		T2 b = go.GetComponent<T2>();
		b.Type = type;
		b.ActivateElementLines = new[] { Scene.Line(manager) };
		b.behaviorsChange = new[] { new ChangeBehavior { manager = manager, changeToState = state } };
		b.deactivateButtons = others;
		Scene.Fsm(go, "DEACTIVATE");
		go.SetActive(true);
		b.Init();
		return b;
	}

	[Fact]
	public void ABehaviorButtonSwitchesStatesAndBackAndForcesOtherButtonsOff()
	{
		DeadlyPlateStateManager plate = Scene.Plate(new Vector3(5, 0, 0));
		PlayMakerFSM e = Scene.Element("e");
		PlanetaryButton other = BehaviorButton<PlanetaryButton>(T.Toggle, plate, 0);
		other.ActivateElementLines = new[] { Scene.Line(e) };
		other.symbol = MultiTeleport.TeleportSymbol.TriStar;
		other.Init();
		other.transform.position = Vector3.right * 3;
		BehaviorButton b = BehaviorButton<BehaviorButton>(T.Hold, plate, 1, other);
		Frames(1);

		Step(other);
		Assert.Equal("ACTIVATE", e.Fsm.ActiveStateName);
		Step(b);
		Assert.True(plate.GetComponent<DeadlyPlate>().isDeadly);
		Assert.Equal(1, plate.CurrentState);
		Assert.Equal("DEACTIVATE", e.Fsm.ActiveStateName);
		Assert.Equal("DEACTIVATE", other.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
		Assert.Equal(3, other.SymbolToInt);
		Step(null);
		Assert.False(plate.GetComponent<DeadlyPlate>().isDeadly);
		Assert.Equal(0, plate.CurrentState);
	}

	// A conditional button forces its other buttons off unless every required button is active.
	[Theory]
	[InlineData(true, "ACTIVATE")]
	[InlineData(false, "DEACTIVATE")]
	public void AConditionalButtonChecksTheButtonsItRequires(bool requiredActive, string otherLine)
	{
		DeadlyPlateStateManager plate = Scene.Plate(new Vector3(5, 0, 0));
		PlayMakerFSM e = Scene.Element("e");
		ConditionalButton required = BehaviorButton<ConditionalButton>(T.Toggle, plate, 0);
		required.isActive = requiredActive;
		required.transform.position = Vector3.left * 3;
		BehaviorButton other = BehaviorButton<BehaviorButton>(T.Activator, plate, 0);
		other.ActivateElementLines = new[] { Scene.Line(e) };
		other.Init();
		other.transform.position = Vector3.right * 3;
		ConditionalButton b = BehaviorButton<ConditionalButton>(T.Activator, plate, 1, other);
		b.requiredActivatedButtons = new[] { required };
		Frames(1);

		Step(other);
		Step(b);
		Assert.Equal(otherLine, e.Fsm.ActiveStateName);
		Assert.True(plate.GetComponent<DeadlyPlate>().isDeadly);
	}

	[Fact]
	public void ALaserOnAReceiverDrivesItsActivatorElementOneElementAfterAnother()
	{
		Level level = Scene.Level();
		level.isInit = true;
		PlayMakerFSM a = Scene.Element("a"), b = Scene.Element("b");
		GameObject rx = new GameObject("Receiver");
		rx.SetActive(false);
		rx.tag = "Laser Reactor";
		rx.AddComponent<BoxCollider>();
		rx.transform.position = new Vector3(0, 0, 5);
		LaserActivator receiver = rx.AddComponent<LaserActivator>();
		ActivatorElement act = rx.AddComponent<ActivatorElement>();
		act.ActivateElementLines = new[] { Scene.Line(a, b) };
		act.timeBetweenElementActivation = 0.1f;
		receiver.activator = act;
		receiver.receiverRenderer = receiver.torusRenderer = receiver.anchorRenderer = rx.AddComponent<MeshRenderer>();
		receiver.onMaterial = new Material();
		receiver.rayHitSound = receiver.rayExitsound = rx.AddComponent<AudioSource>();
		rx.SetActive(true);
		act.Init();
		GameObject beam = Scene.Beam(Vector3.zero);

		Frames(2);
		Assert.True(receiver.isActivated);
		Assert.Equal("ACTIVATE,Idle", Scene.States(a, b));
		Frames(4);
		Assert.Equal("ACTIVATE,ACTIVATE", Scene.States(a, b));
		Assert.Same(receiver.onMaterial, rx.renderer.material);
		beam.SetActive(false);
		Frames(5);
		Assert.Equal("DEACTIVATE,DEACTIVATE", Scene.States(a, b));
		Assert.False(act.isActive);
	}

	[Fact]
	public void AReceiverAntennaSwitchesStateManagersThroughItsBehaviorChanger()
	{
		DeadlyPlateStateManager plate = Scene.Plate(Vector3.zero);
		GameObject go = Make("Antenna", typeof(ReceiverAntenna), typeof(BehaviorChangerElement));
		Scene.Fsm(go, "ACTIVATE", "DEACTIVATE");
		BehaviorChangerElement changer = go.GetComponent<BehaviorChangerElement>();
		changer.ActivateElementLines = new[] { Scene.Line(plate) };
		changer.behaviorsChange = new[] { new ChangeBehavior { manager = plate, changeToState = 1 } };
		go.SetActive(true);
		changer.Init();
		Frames(1);

		go.GetComponent<ReceiverAntenna>().Activate();
		Frames(1);
		Assert.True(plate.GetComponent<DeadlyPlate>().isDeadly);
		go.GetComponent<ReceiverAntenna>().Deactivate();
		Frames(1);
		Assert.False(plate.GetComponent<DeadlyPlate>().isDeadly);
		Assert.Equal("DEACTIVATE", go.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
	}

	[Fact]
	public void TriggerVolumesShowHideOrToggleTheirObjects()
	{
		Transform shown = new GameObject("shown").transform, hidden = new GameObject("hidden").transform;
		Transform flipped = new GameObject("flipped").transform;
		GameObject go = Make("Volume", typeof(ActivateOnTrigger), typeof(DeActivateOnTrigger), typeof(ToggleOnTrigger), typeof(BoxCollider));
		go.collider.isTrigger = true;
		go.transform.position = Vector3.right * 9;
		ActivateOnTrigger on = go.GetComponent<ActivateOnTrigger>();
		on.ActivableByPlayer = on.DeactivateOnExit = true;
		on.activateObjects = new[] { shown };
		DeActivateOnTrigger off = go.GetComponent<DeActivateOnTrigger>();
		off.ActivableByPlayer = true;
		off.activateObjects = new[] { hidden };
		ToggleOnTrigger toggle = go.GetComponent<ToggleOnTrigger>();
		toggle.ActivableByItem = true;
		toggle.ActivableByPlayer = true;
		toggle.activateObjects = new[] { flipped };
		go.SetActive(true);
		Frames(1);
		Assert.False(shown.gameObject.activeSelf);

		player.position = go.transform.position;
		Frames(1);
		Assert.True(shown.gameObject.activeSelf);
		Assert.False(hidden.gameObject.activeSelf);
		Assert.False(flipped.gameObject.activeSelf);
		Step(null);
		Assert.False(shown.gameObject.activeSelf);
		toggle.SelfDeactivateOnTrigger = true;
		player.position = go.transform.position;
		Frames(1);
		Assert.True(flipped.gameObject.activeSelf);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void AGateFollowsTheFsmItsButtonDrives()
	{
		GameObject go = Make("Gate", typeof(Gate));
		Gate gate = go.GetComponent<Gate>();
		gate.OpenedTransform = new GameObject("open").transform;
		gate.ClosedTransform = new GameObject("closed").transform;
		PlayMakerFSM fsm = Scene.Fsm(go, "ACTIVATE", "DEACTIVATE");
		Scene.On(fsm, "ACTIVATE", gate.Open);
		Scene.On(fsm, "DEACTIVATE", gate.Close);
		go.SetActive(true);
		PressButton b = Button(T.Hold, 0, Scene.Line(fsm));
		Frames(1);
		Assert.True(gate.ClosedTransform.gameObject.activeSelf);

		Step(b);
		Assert.True(gate.OpenedTransform.gameObject.activeSelf);
		Assert.False(gate.ClosedTransform.gameObject.activeSelf);
		Step(null);
		Assert.True(gate.ClosedTransform.gameObject.activeSelf);
		gate.Toggle();
		Assert.True(gate.OpenedTransform.gameObject.activeSelf);
	}
}

// Scene pieces shared by the puzzle-element tests, set up as the levels hold them.
static class Scene
{
	// Runs a call when its state is entered, as the scene FSMs' actions call the scripts.
	class Call : FsmStateAction
	{
		readonly Action call;
		public Call(Action call) { this.call = call; }
		public override void OnEnter() { call(); Finish(); }
	}

	// An FSM whose state "Idle" comes first and where each event leads to a state named after it; it holds
	// the counters that buttons and activators add to.
	internal static PlayMakerFSM Fsm(GameObject go, params string[] events)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle");
		foreach (string e in events) {
			fsm.Fsm.AddState(e);
			fsm.Fsm.AddGlobalTransition(e, e);
		}
		fsm.Fsm.AddVariable(new FsmInt("Activators"));
		fsm.Fsm.AddVariable(new FsmInt("ActivatorsActive"));
		return fsm;
	}

	internal static void On(PlayMakerFSM fsm, string e, Action call) { fsm.Fsm.GetState(e).AddAction(new Call(call)); }

	internal static PlayMakerFSM Element(string name) { return Fsm(new GameObject(name), "ACTIVATE", "DEACTIVATE"); }

	internal static TransformArray Line(params Component[] elements)
	{
		return new TransformArray { elements = elements.Select(e => e.transform).ToArray() };
	}

	internal static string States(params PlayMakerFSM[] fsms) { return string.Join(",", fsms.Select(f => f.Fsm.ActiveStateName)); }

	internal static Transform Player()
	{
		GameObject go = new GameObject("Player");
		go.tag = "Player";
		go.AddComponent<SphereCollider>().radius = 0.2f;
		go.transform.position = Vector3.up * 50;
		return go.transform;
	}

	// A deadly plate with its states (0 safe, 1 deadly) and its FSM, which updates the materials on RESET COLOR.
	internal static DeadlyPlateStateManager Plate(Vector3 at)
	{
		GameObject go = Make("Plate", typeof(DeadlyPlateStateManager), typeof(MeshRenderer));
		go.transform.position = at;
		DeadlyPlate plate = go.GetComponent<DeadlyPlate>();
		plate.plateMesh = go.GetComponent<MeshRenderer>();
		plate.deadlyMaterial = new Material();
		plate.nonDeadlyMaterial = new Material();
		On(Fsm(go, "RESET COLOR"), "RESET COLOR", plate.UpdateMaterials);
		DeadlyPlateStateManager m = go.GetComponent<DeadlyPlateStateManager>();
		m.states = new[] { new DeadlyPlateState(), new DeadlyPlateState { deadly = true } };
		go.SetActive(true);
		return m;
	}

	internal static GamepadNotification Notification()
	{
		GamepadNotification n = (GamepadNotification)ScriptableObject.CreateInstance(typeof(GamepadNotification));
		n.leftRumbleValue = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));
		n.useLeftCurveAsRight = true;
		n.useDualshockColor = false;
		return n;
	}

	static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// The level with its FSM, and the orbit camera looking at a planet.
	internal static Level Level()
	{
		GameObject planet = new GameObject("Planet");
		planet.AddComponent<CubeWorld>().enabled = false;
		GameObject cam = Make("Camera", typeof(OrbitMouse));
		OrbitMouse orbit = cam.GetComponent<OrbitMouse>();
		orbit.target = planet.transform;
		orbit.SubCameras = new Subcamera[0];
		orbit.enabled = false;
		cam.SetActive(true);
		GameObject go = Make("Level", typeof(Level), typeof(PlayMakerFSM));
		Level level = go.GetComponent<Level>();
		level.blackTexture = new GameObject("Black").transform;
		level.LevelFSM = go.GetComponent<PlayMakerFSM>();
		go.SetActive(true);
		return level;
	}

	// A laser beam at the point, shooting along +z.
	internal static GameObject Beam(Vector3 at)
	{
		GameObject go = Make("Laser", typeof(LaserBeam), typeof(LineRenderer));
		go.transform.position = at;
		LaserBeam beam = go.GetComponent<LaserBeam>();
		beam.Beam = go.GetComponent<LineRenderer>();
		beam.BeamLight = new GameObject("Light").transform;
		beam.BeamParticles = new GameObject("Particles").transform;
		beam.ParticleTrail = new GameObject("Trail").transform;
		beam.IdleParticles = new GameObject("Idle").transform;
		go.SetActive(true);
		return go;
	}
}
