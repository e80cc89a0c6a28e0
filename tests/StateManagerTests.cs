/*
 * Tests switch a deadly plate and a water pump between programmed states with SetState and check
 * the visible result, including a lamp that follows the pump's level.
 */
using UnityEngine;
using Xunit;

// State managers switching puzzle elements between their programmed states, as buttons and receivers call SetState
// (the teleport, orbiter and rotator managers are driven in TeleportTests and RestartTests).
public class StateManagerTests : GameTest
{
	[Fact]
	public void ADeadlyPlateStateMakesItDeadlyOrSafeWithItsMaterial()
	{
		DeadlyPlateStateManager m = Scene.Plate();
		DeadlyPlate plate = m.GetComponent<DeadlyPlate>();
		Frames(1);
		// After the first frame the plate shows its safe material.
		Assert.Same(plate.nonDeadlyMaterial, plate.plateMesh.material);

		m.SetState(1);
		Assert.True(plate.isDeadly);
		// SetState takes effect at once, with no frame step, and switching back to 0 restores the
		// safe material.
		Assert.Same(plate.deadlyMaterial, plate.plateMesh.material);
		m.SetState(0);
		Assert.Same(plate.nonDeadlyMaterial, plate.plateMesh.material);
	}

	[Fact]
	public void AWaterPumpStateMovesTheWaterAndItsLightsFollow()
	{
		GameObject go = Make("Pump", typeof(WaterPumpStateManager));
		WaterPump pump = go.GetComponent<WaterPump>();
		pump.waters = new[] { new GameObject("Water").transform };
		WaterPumpStateManager m = go.GetComponent<WaterPumpStateManager>();
		m.states = new[] {
			new WaterPumpState { waterScale = new[] { 1f } },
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
		// The marker rises about one level a second: after 30 frames it is near 1, the lamp's
		// activeLevel, where its 0.5 transition range blends blue half way to red.
		Assert.InRange(pump.markerLevel, 0.95f, 1.05f);
		Assert.InRange(lamp.renderer.material.color.r, 0.4f, 0.6f);
		Frames(40);
		Assert.Equal(2, pump.markerLevel);
		Assert.Equal(3f, pump.waters[0].localScale.y);
		// By 70 frames the marker has stopped at 2, the water scale has reached state 1's 3 and
		// the lamp is fully red.
		Assert.Equal(Color.red, lamp.renderer.material.color);
	}
}
