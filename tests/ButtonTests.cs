/*
 * Tests puzzle buttons and the elements they drive. Minimal PlayMaker FSMs serve as targets, and a
 * tagged player collider is moved onto or off trigger colliders one frame at a time. Scene
 * supplies the shared pieces: FSMs with one global transition per event and the two activator
 * counters, element lines as TransformArrays, a player, a deadly plate, a level with its orbit
 * camera, and a laser beam. Button builds an inactive button on a trigger with a 1 s timer and one
 * line. Ready then activates and initialises it, so fields set between the two calls are in place
 * before Init.
 */
using System;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using T = AbstractPressButton.ButtonType;

// Buttons, activator elements, trigger volumes and gates, driving the target FSMs a scene gives them. An element's
// state is shown by its first letter: I(dle), A(CTIVATE) or D(EACTIVATE), the last event it got.
public class ButtonTests : GameTest
{
	readonly Transform player;

	/// <summary>
	/// Created in the constructor, so each test gets its own player, starting far above every
	/// trigger.
	/// </summary>
	public ButtonTests() { player = Scene.Player(); }

	static B Button<B>(T type, float x, params Component[] line) where B : AbstractPressButton
	{
		// Inactive, so type, timer and lines can be set before the button starts up.
		GameObject go = Make("Button", typeof(B), typeof(BoxCollider));
		go.transform.position = Vector3.right * x;
		go.collider.isTrigger = true;
		B b = go.GetComponent<B>();
		b.Type = type;
		b.timedButtonTime = 1;
		// The default line holds the given elements; tests may replace it before Ready.
		b.ActivateElementLines = new[] { Scene.Line(line) };
		return b;
	}

	static B Ready<B>(B b) where B : AbstractPressButton
	{
		b.gameObject.SetActive(true);
		// Init runs after activation so it sees the final field values.
		b.Init();
		return b;
	}

	/// <summary>
	/// A null target parks the player 50 units up, away from every trigger; the single frame lets
	/// trigger enter or exit be processed.
	/// </summary>
	void Step(Component on) { player.position = on == null ? Vector3.up * 50 : on.transform.position; Frames(1); }

	[Fact]
	public void SteppingOnAButtonActivatesEachLineOneElementAfterAnother()
	{
		PlayMakerFSM a = Scene.Element("a"), b = Scene.Element("b"), c = Scene.Element("c");
		PressButton btn = Button<PressButton>(T.Activator, 0);
		// Two lines: a then b on the first, c alone on the second.
		btn.ActivateElementLines = new[] { Scene.Line(a, b), Scene.Line(c) };
		btn.timeBetweenElementActivation = 0.1f;
		Ready(btn);

		Step(btn);
		// Right after the step, the first element of each line is active and b is still idle; with
		// 0.1 s between elements, b follows within four frames.
		Assert.Equal("AIA", Scene.States(a, b, c));
		Frames(4);
		Assert.Equal("AAA", Scene.States(a, b, c));
	}

	// The element after stepping on, off, and on again.
	[Theory]
	[InlineData(T.Activator, "AAA")]
	[InlineData(T.Hold, "ADA")]
	[InlineData(T.InverseHold, "DAD")]
	[InlineData(T.Toggle, "AAD")]
	public void EachButtonTypeSwitchesItsLineOnEnterAndExit(T type, string seen)
	{
		PlayMakerFSM e = Scene.Element("e");
		PressButton b = Ready(Button<PressButton>(type, 0, e));
		// One letter per step: Hold gives A on entering, D on leaving and A again, hence ADA;
		// Toggle ignores the exit, so its second entry flips back to D.
		string s = "";
		foreach (Component on in new Component[] { b, null, b }) {
			Step(on);
			s += Scene.States(e);
		}
		Assert.Equal(seen, s);
	}

	// At the slowest puzzle speed (0.65) a 1 s timer runs out after 1.54 s. Seen: the element after the press, at
	// 0.8 s with tenths of the time consumed, at 1.8 s. A Loop button ignores presses; an offset above the period
	// starts it active.
	[Theory]
	[InlineData(T.Timed, false, 0f, "A,A5,D")]
	[InlineData(T.InverseTimed, true, 0f, "D,D5,A")]
	[InlineData(T.Loop, false, 0f, "I,I5,A")]
	[InlineData(T.Loop, false, 1.2f, "I,I7,D")]
	public void TimedButtonsSwitchWhenTheirTimeRunsOutAtThePuzzleSpeed(T type, bool active, float offset, string seen)
	{
		PlayMakerFSM e = Scene.Element("e");
		PressButton b = Button<PressButton>(type, 0, e);
		b.isActive = active;
		b.loopButtonStartOffset = offset;
		Ready(b);
		// Set after Ready and restored in finally, so a failing step cannot leave the slow speed
		// for later tests.
		PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.superSlow;
		string s;
		try {
			Step(b);
			s = Scene.States(e);
			Step(null);
			Frames(22);
			// TimeConsumed times ten, truncated: at 0.8 s of a timer stretched to about 1.54 s,
			// 0.52 gives 5; the Loop with a 1.2 offset is expected to read 7.
			s += "," + Scene.States(e) + (int)(b.TimeConsumed * 10);
			Frames(30);
		} finally {
			PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.normal;
		}
		Assert.Equal(seen, s + "," + Scene.States(e));
	}

	// The element "bare" counts its activators only.
	[Fact]
	public void ButtonsAndActivatorElementsRegisterWithTheirTargetsAndSignalThem()
	{
		PlayMakerFSM e = Scene.Element("e"), bare = new GameObject("bare").AddComponent<PlayMakerFSM>();
		bare.Fsm.AddState("Idle");
		bare.Fsm.AddVariable(new FsmInt("Activators"));
		Ready(Button<PressButton>(T.Hold, 0, e));
		PressButton on = Button<PressButton>(T.Toggle, 0, e, bare);
		on.isActive = true;
		Ready(on);
		ActivatorElement act = new GameObject("Activator").AddComponent<ActivatorElement>();
		act.ActivateElementLines = new[] { Scene.Line(e, bare) };
		act.isActive = true;
		act.Init();
		BehaviorChangerElement changer = new GameObject("Changer").AddComponent<BehaviorChangerElement>();
		changer.ActivateElementLines = new[] { Scene.Line(bare) };
		changer.isActive = true;
		changer.Init();

		// e sits on the Hold button, the Toggle button and the activator, so 3; bare sits on the
		// Toggle, the activator and the changer, also 3. Only the two started active, Toggle and
		// activator, count in e's ActivatorsActive, giving 2.
		Assert.Equal(3, e.Fsm.Variables.GetFsmInt("Activators").Value);
		Assert.Equal(3, bare.Fsm.Variables.GetFsmInt("Activators").Value);
		Assert.Equal(2, e.Fsm.Variables.GetFsmInt("ActivatorsActive").Value);
		// Deactivating the activator sends e DEACTIVATE even though the Toggle button is still
		// active.
		act.Deactivate();
		Assert.Equal("D", Scene.States(e));
	}

	// A behaviour button with its own FSM, switching the manager to the state, forcing the other buttons off.
	static B Behavior<B>(T type, float x, ObjectStateManager manager, int state, params BehaviorButton[] others) where B : BehaviorButton
	{
		// The manager itself is the button's default line element.
		B b = Button<B>(type, x, manager);
		b.behaviorsChange = new[] { new ChangeBehavior { manager = manager, changeToState = state } };
		b.deactivateButtons = others;
		// The button's own FSM knows only DEACTIVATE, the event it gets when another button forces
		// it off.
		Scene.Fsm(b.gameObject, "DEACTIVATE");
		return Ready(b);
	}

	[Fact]
	public void ABehaviorButtonSwitchesStatesAndBackAndForcesOtherButtonsOff()
	{
		DeadlyPlateStateManager plate = Scene.Plate();
		PlayMakerFSM e = Scene.Element("e");
		// Placed at x = 3, so stepping onto b at 0 leaves it.
		PlanetaryButton other = Behavior<PlanetaryButton>(T.Toggle, 3, plate, 0);
		other.ActivateElementLines = new[] { Scene.Line(e) };
		other.symbol = MultiTeleport.TeleportSymbol.TriStar;
		// Init again, since its line and symbol were set after Ready.
		other.Init();
		BehaviorButton b = Behavior<BehaviorButton>(T.Hold, 0, plate, 1, other);
		Frames(1);

		Step(other);
		Assert.Equal("A", Scene.States(e));
		Step(b);
		// Holding b switches the plate to state 1 and forces other off, so both other's line
		// element and its own FSM read D; TriStar is expected to give 3.
		Assert.Equal(1, plate.CurrentState);
		Assert.True(plate.GetComponent<DeadlyPlate>().isDeadly);
		Assert.Equal("DD", Scene.States(e, other.GetComponent<PlayMakerFSM>()));
		Assert.Equal(3, other.SymbolToInt);
		// Leaving a Hold button switches the plate back to state 0.
		Step(null);
		Assert.Equal(0, plate.CurrentState);
		Assert.False(plate.GetComponent<DeadlyPlate>().isDeadly);
	}

	// A conditional button forces its other buttons off only when every required button is active; its own line
	// switches either way.
	[Theory]
	[InlineData(true, "D")]
	[InlineData(false, "A")]
	public void AConditionalButtonChecksTheButtonsItRequires(bool requiredActive, string otherLine)
	{
		DeadlyPlateStateManager plate = Scene.Plate();
		PlayMakerFSM e = Scene.Element("e");
		// Sitting at -3 and never stepped on, its isActive alone decides the condition.
		ConditionalButton required = Behavior<ConditionalButton>(T.Toggle, -3, plate, 0);
		required.isActive = requiredActive;
		BehaviorButton other = Behavior<BehaviorButton>(T.Activator, 3, plate, 0);
		other.ActivateElementLines = new[] { Scene.Line(e) };
		other.Init();
		ConditionalButton b = Behavior<ConditionalButton>(T.Activator, 0, plate, 1, other);
		b.requiredActivatedButtons = new[] { required };
		Frames(1);

		// Stepping on other first activates e, so a D afterwards shows that it was forced off.
		Step(other);
		Step(b);
		Assert.Equal(otherLine, Scene.States(e));
		Assert.Equal(1, plate.CurrentState);
	}

	// The receiver's element switches the plate's state and, 0.1 s later, sends the FSM element its event.
	[Fact]
	public void ALaserOnAReceiverDrivesItsActivatorElementOneElementAfterAnother()
	{
		Scene.Level().isInit = true;
		DeadlyPlateStateManager plate = Scene.Plate();
		PlayMakerFSM e = Scene.Element("e");
		GameObject rx = Make("Receiver", typeof(LaserActivator), typeof(BehaviorChangerElement), typeof(BoxCollider), typeof(MeshRenderer), typeof(AudioSource));
		rx.tag = "Laser Reactor";
		// On the beam's path: Beam(0) starts at the origin and shoots along +z, so it meets this
		// collider at z = 5.
		rx.transform.position = new Vector3(0, 0, 5);
		LaserActivator receiver = rx.GetComponent<LaserActivator>();
		BehaviorChangerElement act = rx.GetComponent<BehaviorChangerElement>();
		act.ActivateElementLines = new[] { Scene.Line(plate, e) };
		act.behaviorsChange = new[] { new ChangeBehavior { manager = plate, changeToState = 1 } };
		act.timeBetweenElementActivation = 0.1f;
		receiver.activator = act;
		receiver.receiverRenderer = receiver.torusRenderer = receiver.anchorRenderer = rx.renderer;
		receiver.rayHitSound = receiver.rayExitsound = rx.audio;
		rx.SetActive(true);
		act.Init();
		GameObject beam = Scene.Beam(0);

		// The line is plate then e, 0.1 s apart: after 2 frames the plate is already in state 1
		// and e is still idle; after 4 more, e is active.
		Frames(2);
		Assert.Equal("1I", plate.CurrentState + Scene.States(e));
		Frames(4);
		Assert.Equal("1A", plate.CurrentState + Scene.States(e));
		// Without the beam both steps reverse: state 0 and e deactivated.
		beam.SetActive(false);
		Frames(5);
		Assert.Equal("0D", plate.CurrentState + Scene.States(e));

		// Restarted lit, with no state saved: losing the beam leaves the plate and still reaches e.
		e.Fsm.SetState("Idle");
		act.RestoreAfterRestart();
		receiver.StartOn();
		beam.SetActive(true);
		Frames(2);
		beam.SetActive(false);
		Frames(5);
		Assert.Equal("0D", plate.CurrentState + Scene.States(e));
	}

	[Fact]
	public void TriggerVolumesShowHideOrToggleTheirObjects()
	{
		GameObject shown = new GameObject("shown"), hidden = new GameObject("hidden"), flipped = new GameObject("flipped");
		GameObject go = Make("Volume", typeof(ActivateOnTrigger), typeof(DeActivateOnTrigger), typeof(ToggleOnTrigger), typeof(BoxCollider));
		go.collider.isTrigger = true;
		ActivateOnTrigger on = go.GetComponent<ActivateOnTrigger>();
		on.ActivableByPlayer = on.DeactivateOnExit = true;
		on.activateObjects = new[] { shown.transform };
		DeActivateOnTrigger off = go.GetComponent<DeActivateOnTrigger>();
		off.ActivableByPlayer = true;
		off.activateObjects = new[] { hidden.transform };
		ToggleOnTrigger toggle = go.GetComponent<ToggleOnTrigger>();
		toggle.ActivableByPlayer = true;
		toggle.activateObjects = new[] { flipped.transform };
		go.SetActive(true);
		// One digit per object's activeSelf: shown, hidden, flipped, then the volume itself.
		Func<string> seen = () => string.Concat(new[] { shown, hidden, flipped, go }.Select(g => g.activeSelf ? 1 : 0));

		Frames(1);
		// After the first frame the test expects the activated object already hidden, while the
		// others stay active.
		Assert.Equal("0111", seen());
		Step(go.transform);
		// Entering shows shown, hides hidden and toggles flipped off.
		Assert.Equal("1001", seen());
		Step(null);
		// On leaving, DeactivateOnExit hides shown again; hidden stays off and flipped is not
		// toggled back.
		Assert.Equal("0001", seen());
		toggle.SelfDeactivateOnTrigger = true;
		Step(go.transform);
		// With SelfDeactivateOnTrigger, the next entry flips flipped back on and switches the
		// volume itself off, giving 1010.
		Assert.Equal("1010", seen());
	}

	[Fact]
	public void AGateFollowsTheFsmItsButtonDrives()
	{
		GameObject go = Make("Gate", typeof(Gate));
		Gate gate = go.GetComponent<Gate>();
		gate.OpenedTransform = new GameObject("open").transform;
		gate.ClosedTransform = new GameObject("closed").transform;
		PlayMakerFSM fsm = Scene.Fsm(go, "ACTIVATE", "DEACTIVATE");
		// The gate's methods run as actions when the FSM enters the state named after each event.
		Scene.On(fsm, "ACTIVATE", gate.Open);
		Scene.On(fsm, "DEACTIVATE", gate.Close);
		go.SetActive(true);
		PressButton b = Ready(Button<PressButton>(T.Hold, 0, fsm));
		Func<bool> open = () => gate.OpenedTransform.gameObject.activeSelf && !gate.ClosedTransform.gameObject.activeSelf;
		Frames(1);
		Assert.False(open());

		Step(b);
		Assert.True(open());
		Step(null);
		Assert.False(open());
		// Toggle from closed opens the gate without going through the FSM.
		gate.Toggle();
		Assert.True(open());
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
		/// <summary>
		/// Finish right after the call, so the state does not wait on this action.
		/// </summary>
		public override void OnEnter() { call(); Finish(); }
	}

	// An FSM whose first state is "Idle", each event leading to a state named after it, with the counters that
	// buttons and activators add to.
	internal static PlayMakerFSM Fsm(GameObject go, params string[] events)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle");
		foreach (string e in events) {
			fsm.Fsm.AddState(e);
			// Global transitions let each event fire from any state, so an element can go from
			// ACTIVATE to DEACTIVATE and back repeatedly.
			fsm.Fsm.AddGlobalTransition(e, e);
		}
		fsm.Fsm.AddVariable(new FsmInt("Activators"));
		fsm.Fsm.AddVariable(new FsmInt("ActivatorsActive"));
		return fsm;
	}

	internal static void On(PlayMakerFSM fsm, string state, Action call) { fsm.Fsm.GetState(state).AddAction(new Call(call)); }

	internal static PlayMakerFSM Element(string name) { return Fsm(new GameObject(name), "ACTIVATE", "DEACTIVATE"); }

	internal static TransformArray Line(params Component[] elements) { return new TransformArray { elements = elements.Select(e => e.transform).ToArray() }; }

	/// <summary>
	/// One letter per FSM, in argument order: the first letter of its active state name.
	/// </summary>
	internal static string States(params PlayMakerFSM[] fsms) { return string.Concat(fsms.Select(f => f.Fsm.ActiveStateName[0])); }

	internal static Transform Player()
	{
		GameObject go = new GameObject("Player");
		go.tag = "Player";
		// A small sphere, so it overlaps only the triggers it is moved onto.
		go.AddComponent<SphereCollider>().radius = 0.2f;
		go.transform.position = Vector3.up * 50;
		return go.transform;
	}

	// A deadly plate with its states (0 safe, 1 deadly) and its FSM, which updates the materials on RESET COLOR.
	internal static DeadlyPlateStateManager Plate()
	{
		GameObject go = Make("Plate", typeof(DeadlyPlateStateManager), typeof(MeshRenderer));
		DeadlyPlate plate = go.GetComponent<DeadlyPlate>();
		plate.plateMesh = go.GetComponent<MeshRenderer>();
		plate.deadlyMaterial = new Material();
		plate.nonDeadlyMaterial = new Material();
		// Entering RESET COLOR calls UpdateMaterials to switch between the two materials.
		On(Fsm(go, "RESET COLOR"), "RESET COLOR", plate.UpdateMaterials);
		go.GetComponent<DeadlyPlateStateManager>().states = new[] { new DeadlyPlateState(), new DeadlyPlateState { deadly = true } };
		go.SetActive(true);
		return go.GetComponent<DeadlyPlateStateManager>();
	}

	internal static GamepadNotification Notification()
	{
		GamepadNotification n = (GamepadNotification)ScriptableObject.CreateInstance(typeof(GamepadNotification));
		// A rumble curve rising from 0 to 1 between curve times 0 and 0.5, reused for the right
		// motor, with no Dualshock colour.
		n.leftRumbleValue = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));
		n.useLeftCurveAsRight = true;
		n.useDualshockColor = false;
		return n;
	}

	static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Returned inactive, so callers fill fields before activating.
		go.SetActive(false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// The level, and the orbit camera looking at a planet.
	internal static Level Level()
	{
		GameObject planet = new GameObject("Planet");
		planet.AddComponent<CubeWorld>().enabled = false;
		OrbitMouse orbit = Make("Camera", typeof(OrbitMouse)).GetComponent<OrbitMouse>();
		orbit.target = planet.transform;
		orbit.SubCameras = new Subcamera[0];
		// The camera stays disabled and has no subcameras.
		orbit.enabled = false;
		orbit.gameObject.SetActive(true);
		Level level = Make("Level", typeof(Level)).GetComponent<Level>();
		level.blackTexture = new GameObject("Black").transform;
		level.gameObject.SetActive(true);
		return level;
	}

	// A laser beam at (x, 0, 0), shooting along +z.
	internal static GameObject Beam(float x)
	{
		GameObject go = Make("Laser", typeof(LaserBeam), typeof(LineRenderer));
		go.transform.position = Vector3.right * x;
		LaserBeam beam = go.GetComponent<LaserBeam>();
		beam.Beam = go.GetComponent<LineRenderer>();
		// All four effect fields share one placeholder transform.
		beam.BeamLight = beam.BeamParticles = beam.ParticleTrail = beam.IdleParticles = new GameObject("Light").transform;
		go.SetActive(true);
		return go;
	}
}
