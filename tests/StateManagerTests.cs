using UnityEngine;
using Xunit;

// State managers switching puzzle elements between their programmed states, as buttons and receivers call SetState.
public class StateManagerTests : GameTest
{
	readonly Level level;

	public StateManagerTests() { level = Scene.Level(); }

	[Fact]
	public void ATeleportStateSetsColourAndDestinationWithItsSound()
	{
		GameObject go = Make("Portal", typeof(TeleportStateManager), typeof(AudioSource));
		AdvancedTeleport t = go.GetComponent<AdvancedTeleport>();
		t.insideMarker = new GameObject("Marker");
		t.changeColorSound = go.audio;
		AdvancedTeleport other = Make("Other", typeof(AdvancedTeleport)).GetComponent<AdvancedTeleport>();
		TeleportStateManager m = go.GetComponent<TeleportStateManager>();
		m.states = new[] { new TeleportState(), new TeleportState { color = AdvancedTeleport.TeleportColor.Green, destiny = other } };
		PlayMakerFSM fsm = Scene.Fsm(go, "RESET COLOR", "RESTARTLEVEL");
		go.SetActive(true);
		Frames(1);
		Assert.Equal("RESTARTLEVEL", fsm.Fsm.ActiveStateName);
		Assert.Equal(0, go.audio.playCount);

		m.SetState(1);
		Assert.Equal("RESET COLOR", fsm.Fsm.ActiveStateName);
		Assert.Equal(AdvancedTeleport.TeleportColor.Green, t.FXColor);
		Assert.Same(other, t.Destiny);
		Assert.Equal(1, go.audio.playCount);
	}

	[Fact]
	public void ADeadlyPlateStateMakesItDeadlyOrSafeWithItsMaterial()
	{
		DeadlyPlateStateManager m = Scene.Plate(Vector3.zero);
		DeadlyPlate plate = m.GetComponent<DeadlyPlate>();
		Frames(1);
		Assert.Same(plate.nonDeadlyMaterial, plate.plateMesh.material);

		m.SetState(1);
		Assert.True(plate.isDeadly);
		Assert.Same(plate.deadlyMaterial, plate.plateMesh.material);
		m.SetState(0);
		Assert.Same(plate.nonDeadlyMaterial, plate.plateMesh.material);
	}

	[Fact]
	public void AnOrbiterStateSendsTheBodyToItsNewTargetAngle()
	{
		GameObject go = Make("Orbiter", typeof(ProgrammableOrbiterStateManager), typeof(AudioSource));
		ProgrammableOrbiter o = go.GetComponent<ProgrammableOrbiter>();
		o.target = new GameObject("Body").transform;
		o.target.parent = go.transform;
		o.radius = 2;
		o.rotationSpeed = 180;
		o.startSearchSound = go.audio;
		ProgrammableOrbiterStateManager m = go.GetComponent<ProgrammableOrbiterStateManager>();
		m.states = new[] { new ProgrammableOrbiterState(), new ProgrammableOrbiterState { targetAngle = 90 } };
		go.SetActive(true);
		level.isInit = true;
		Frames(1);

		m.SetState(1);
		Assert.Equal(1, go.audio.playCount);
		Frames(20);
		Assert.Equal(90, o.angle);
		Assert.True(Vector3.Distance(new Vector3(2, 0, 0), o.target.localPosition) < 1e-4f);
	}

	[Fact]
	public void ARotatorStateTurnsTheBodyWithItsSound()
	{
		GameObject go = Make("Rotator", typeof(ProgrammableRotatorStateManager), typeof(AudioSource));
		ProgrammableRotator r = go.GetComponent<ProgrammableRotator>();
		r.target = new GameObject("Body").transform;
		r.rotationAxis = Vector3.up;
		r.rotationSpeed = 180;
		r.changeSound = go.audio;
		r.planetNotification = Scene.Notification();
		ProgrammableRotatorStateManager m = go.GetComponent<ProgrammableRotatorStateManager>();
		m.states = new[] { new ProgrammableRotatorState(), new ProgrammableRotatorState { targetAngle = 90 } };
		go.SetActive(true);
		Frames(1);

		m.SetState(1);
		Assert.Equal(1, go.audio.playCount);
		Frames(20);
		Assert.Equal(90, r.angle);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), r.target.localRotation) < 0.01f);
	}

	[Fact]
	public void AWaterPumpStateMovesTheWaterAndItsLightsFollow()
	{
		GameObject go = Make("Pump", typeof(WaterPumpStateManager));
		WaterPump pump = go.GetComponent<WaterPump>();
		pump.waters = new[] { new GameObject("Water").transform };
		pump.targetWaterScale = new float[1];
		WaterPumpStateManager m = go.GetComponent<WaterPumpStateManager>();
		m.states = new[] {
			new WaterPumpState { markerLevel = 0, waterScale = new[] { 1f } },
			new WaterPumpState { markerLevel = 2, waterScale = new[] { 3f } },
		};
		go.SetActive(true);
		GameObject lamp = Make("Lamp", typeof(WaterLightLevel), typeof(MeshRenderer));
		WaterLightLevel light = lamp.GetComponent<WaterLightLevel>();
		light.waterPump = pump;
		light.activeLevel = 1;
		light.transitionRange = 0.5f;
		light.activeColor = Color.red;
		light.inactiveColor = Color.blue;
		lamp.SetActive(true);
		Frames(1);
		Assert.Equal(1f, pump.waters[0].localScale.y);
		Assert.Equal(Color.blue, lamp.renderer.material.color);

		m.SetState(1);
		Frames(30);
		Assert.InRange(pump.markerLevel, 0.95f, 1.05f);
		Assert.InRange(lamp.renderer.material.color.r, 0.4f, 0.6f);
		Frames(40);
		Assert.Equal(2, pump.markerLevel);
		Assert.Equal(3f, pump.waters[0].localScale.y);
		Assert.Equal(Color.red, lamp.renderer.material.color);
		m.SetInitialState();
		Assert.Equal(0, pump.markerLevel);
		Assert.Equal(1f, pump.waters[0].localScale.y);
	}
}
