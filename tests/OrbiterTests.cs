/*
 * Tests drive orbit and rotation components by building a GameObject with Make, setting public
 * fields, activating it and stepping Frames, then reading angles, body positions and LineRenderer
 * points. Frames(30) counts as one second here, as the step-by-second comment and the speeds show.
 * Body puts a child transform under the component's object, so positions are checked in local
 * space. Programmable orbiters move only once level.isInit is set, so that test checks the idle
 * pose first.
 */
using UnityEngine;
using Xunit;
using B = ProgrammableOrbiter.OrbitBehavior;

// Bodies moving around planets: programmable orbiters and rotators, the constant rotator, planet orbiters.
public class OrbiterTests : GameTest
{
	readonly Level level;

	public OrbiterTests() { level = Scene.Level(); }

	/// <summary>
	/// Positions are compared with a 0.001 tolerance because angles come from per-frame float
	/// steps, and exact Vector3 equality would fail on rounding.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 1e-3f; }

	static Transform Body(GameObject parent, Vector3 at)
	{
		Transform t = new GameObject("Body").transform;
		t.parent = parent.transform;
		t.localPosition = at;
		return t;
	}

	// Speed 90 (or the speed given) degrees a second for one second, once the level has started.
	[Theory]
	[InlineData(B.Static, 0f, 90f)]
	[InlineData(B.Rotative, 0f, 90f)]
	[InlineData(B.PingPong, 0f, 31.5f)]
	[InlineData(B.Fixed, 0f, 0f)]
	[InlineData(B.Rotative, 45f, 46.5f)]
	[InlineData(B.Rotative, 45f, -46.5f, -90f)]
	public void AProgrammableOrbiterMovesItsBodyByItsBehavior(B behavior, float step, float angle, float speed = 90)
	{
		GameObject go = Make("Orbiter", typeof(ProgrammableOrbitDrawer));
		go.transform.position = new Vector3(4, 0, 0);
		ProgrammableOrbiter o = go.GetComponent<ProgrammableOrbiter>();
		o.target = Body(go, Vector3.zero);
		o.radius = 2;
		o.rotationSpeed = speed;
		o.behavior = behavior;
		o.targetAngle = 90;
		o.maxPingPongAngle = 60;
		o.stepAngle = step;
		o.stepTime = 0.5f;
		go.GetComponent<ProgrammableOrbitDrawer>().orbitPoints = 4;
		go.SetActive(true);
		Frames(5);
		// Before level.isInit the orbiter holds angle 0, and the body sits at radius 2 on +z:
		// angle 0 maps to (sin 0, 0, cos 0) * 2 = (0, 0, 2).
		Assert.Equal(0, o.angle);
		Assert.True(Near(new Vector3(0, 0, 2), o.target.localPosition));
		LineRenderer line = go.GetComponent<LineRenderer>();
		// With orbitPoints = 4 the line has 5 points, the first repeated to close the loop; point
		// 1 is 90 degrees on, (sin 90, 0, cos 90) * 2 = (2, 0, 0), the local offset rather than
		// the world point (6, 0, 0).
		Assert.Equal(5, line.positions.Length);
		Assert.True(Near(new Vector3(2, 0, 0), line.positions[1]));

		level.isInit = true;
		Frames(30);
		// The band of 2 degrees either side absorbs frame timing; a negative speed mirrors the
		// Rotative stepping row, giving -46.5 instead of 46.5.
		Assert.InRange(o.angle, angle - 2, angle + 2);
		float a = o.angle * Mathf.Deg2Rad;
		Assert.True(Near(new Vector3(Mathf.Sin(a), 0, Mathf.Cos(a)) * 2, o.target.localPosition));
	}

	[Fact]
	public void AProgrammableOrbitersIndicatorsStandBesideItsBodyOnItsOrbit()
	{
		GameObject go = Make("Orbiter", typeof(ProgrammableOrbiter));
		go.transform.position = new Vector3(10, 0, 0);
		ProgrammableOrbiter o = go.GetComponent<ProgrammableOrbiter>();
		o.target = Body(go, Vector3.zero);
		o.Indicator1 = new GameObject("Indicator 1").transform;
		o.indicator2 = new GameObject("Indicator 2").transform;
		o.radius = 3;
		o.IndicatorSeparation = 30;
		go.SetActive(true);
		Frames(1);

		// The indicators sit 30 degrees either side of the body's angle 0 on radius 3: 3 * (sin
		// 30, cos 30) = (1.5, 2.598), which added to the centre (10, 0, 0) gives x = 11.5 and x =
		// 8.5.
		Assert.True(Near(new Vector3(11.5f, 0, 2.598f), o.Indicator1.position));
		Assert.True(Near(new Vector3(8.5f, 0, 2.598f), o.indicator2.position));
	}

	[Fact]
	public void AProgrammableRotatorTurnsToItsTargetAndNotifiesOnArrival()
	{
		GameObject go = Make("Rotator", typeof(ProgrammableRotatorDrawer));
		ProgrammableRotator r = go.GetComponent<ProgrammableRotator>();
		r.target = Body(go, new Vector3(0, 0, 2));
		r.rotationAxis = new Vector3(0, 2, 0);
		r.rotationSpeed = 90;
		r.targetAngle = 90;
		r.planetNotification = Scene.Notification();
		ProgrammableRotatorDrawer d = go.GetComponent<ProgrammableRotatorDrawer>();
		d.axisLength = 4;
		d.rotatorIndicator1 = Body(go, Vector3.zero);
		d.rotatorIndicator2 = Body(go, Vector3.zero);
		go.SetActive(true);
		Frames(1);
		// The axis line is centred on the target at (0, 0, 2) and runs axisLength 4 along the
		// normalised axis, so its ends lie 2 above and 2 below: (0, 2, 2) and (0, -2, 2).
		Assert.Equal(new Vector3(0, 2, 2), go.GetComponent<LineRenderer>().positions[0]);
		Assert.Equal(new Vector3(0, -2, 2), d.rotatorIndicator2.localPosition);
		Frames(14);
		// After 15 frames at 90 degrees a second the rotator is half way, about 45, and no
		// notification has been spawned yet.
		Assert.InRange(r.angle, 44, 46);
		Assert.Null(GameObject.Find("GAMEPAD NOTIFICATION PLAYER"));

		Frames(20);
		// The angle lands exactly on targetAngle 90 rather than overshooting, and the notification
		// object appears only on arrival.
		Assert.Equal(90, r.angle);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), r.target.localRotation) < 0.01f);
		Assert.NotNull(GameObject.Find("GAMEPAD NOTIFICATION PLAYER"));
	}

	[Fact]
	public void APuzzleRotatorTurnsAtThePuzzleSpeed()
	{
		GameObject go = Make("Rotator", typeof(RotatorPuzzleConfig));
		RotatorPuzzleConfig r = go.GetComponent<RotatorPuzzleConfig>();
		r.target = go.transform;
		r.YSpeed = 100;
		go.SetActive(true);
		PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.slow;
		try {
			Frames(30);
		} finally {
			// PuzzleSpeed is static, so it is restored even if the frames throw; otherwise later
			// tests would run at the slow speed.
			PuzzleConfig.PuzzleSpeed = PuzzleConfig.PuzzleGameSpeed.normal;
		}
		// A YSpeed of 100 under the slow puzzle speed turns the target 90 degrees about y in one
		// second.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), go.transform.localRotation) < 0.1f);
	}

	[Fact]
	public void APlanetOrbiterMovesItsBodyOnItsEllipseAndDrawsIt()
	{
		GameObject go = Make("Orbiter", typeof(OrbitDrawer));
		PlanetOrbiter o = go.GetComponent<PlanetOrbiter>();
		o.target = Body(go, Vector3.zero);
		o.minorRadius = 1;
		o.mayorRadius = 2;
		o.period = 4;
		o.orbitOffset = 0.25f;
		go.GetComponent<OrbitDrawer>().orbitPoints = 4;
		go.SetActive(true);
		Frames(1);
		Vector3[] line = go.GetComponent<LineRenderer>().positions;
		Assert.Equal(5, line.Length);
		// The major radius 2 lies on z and the minor radius 1 on x, and the four points are a
		// quarter orbit apart.
		Assert.True(Near(new Vector3(0, 0, 2), line[0]) && Near(new Vector3(1, 0, 0), line[1]) && Near(new Vector3(0, 0, -2), line[2]));

		Frames(29);
		// orbitOffset 0.25 plus one second of a 4-second period makes half an orbit, landing the
		// body on (0, 0, -2), the same point as line[2].
		Assert.True(Near(new Vector3(0, 0, -2), o.target.localPosition));
	}
}
