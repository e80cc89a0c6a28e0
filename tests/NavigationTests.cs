/*
 * Checks that the navigation layer builds a per-world, per-side cache of points, face blocks and
 * equal-height block groups, and that routes found over it run straight when clear and otherwise
 * through navigation points by the shorter way. Each world test builds a grid, places points, then
 * calls StartNavigation before reading Data, because the layer only exists once that call has run
 * a frame. The later tests drive the player: the NavigationNavigator walking a given route, mouse
 * clicks that choose a destination or show the wrong-path feedback, and gamepad stick pushes along
 * GamepadNavigationLinks, including a dynamic link that a collider blocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The navigation cache, the route search, the navigator and the player's control by click and stick.
public class NavigationTests : WorldScene
{
	/// <summary>
	/// Finds the scene's NavigationLayer on each read, so it is only valid after StartNavigation;
	/// before that the cast result is null and reading navigationData throws.
	/// </summary>
	static NavigationData Data {
		get { return ((NavigationLayer)Object.FindObjectOfType(typeof(NavigationLayer))).navigationData; }
	}

	static void StartNavigation()
	{
		// The frame that follows gives the new layer's startup a chance to run, so the cache the
		// tests read is in place before any assertion.
		new GameObject("Navigation", typeof(NavigationLayer));
		Frames(1);
	}

	NavigationRoute Route(string from, string to)
	{
		// The route starts at the origin block's own position, so its first step is always that
		// block's position, as the assertions on NavigationSteps expect.
		return Data.FindRoute(Block(from).transform.position, Block(from), Block(to));
	}

	// A gamepad navigation point on each named block, as the editor bakes them.
	GamepadNavigationPoint[] GamepadPoints(params string[] names)
	{
		return names.Select(name => {
			// Each block and its point reference one another, so lookups work from either side.
			GamepadNavigationPoint g = Block(name).gameObject.AddComponent<GamepadNavigationPoint>();
			g.block = Block(name);
			g.block.gamepadNavigationPoint = g;
			return g;
		}).ToArray();
	}

	static NavigationPoint At(float x, float z)
	{
		NavigationPoint p = new GameObject("Point", typeof(NavigationPoint)).GetComponent<NavigationPoint>();
		p.transform.position = new Vector3(x, 0, z);
		// Empty arrays rather than null, so Link can extend them and findRoute can iterate points
		// that have no links yet.
		p.links = new NavigationLink[0];
		p.linkedPoints = new NavigationPoint[0];
		return p;
	}

	[Fact]
	public void CacheFilesPointsFaceBlocksAndGroupsOfEqualHeight()
	{
		BuildWorld(3, "1-0", "1-1", "1-2");
		NavigationPoint p = Point("0-2");
		StartNavigation();

		// The three named blocks form a middle row that splits the 3 x 3 top face into separate
		// groups.
		WorldSideNavigationCache side = Data.cache.worlds[world].sides[CubeWorld.TOPSIDENAME];
		Assert.Equal(new[] { p }, side.points);
		Assert.Equal(9, side.faceBlocks.Count);
		Assert.Same(Block("2-1"), side.faceBlocks["2-1"]);
		Assert.Equal(3, side.blockGroups.Count);
		// Rows either side of the middle row are groups 0 and 2, and the middle row is group 1, so
		// 0-0 and 0-2 share a group while 1-1 and 2-2 do not.
		Assert.Equal(new[] { 0, 0, 1, 2 }, new[] { "0-0", "0-2", "1-1", "2-2" }.Select(b => side.findBlockGroupIndex(Block(b))));
		// Only the top side was built, so the left side is cached with no face blocks.
		Assert.Empty(Data.cache.worlds[world].sides[CubeWorld.LEFTSIDENAME].faceBlocks);
	}

	[Fact]
	public void RouteIsStraightWhenClearElseAroundTheWallByTheShorterWay()
	{
		BuildWorld(9, "4-3", "4-4", "4-5");
		Point("4-0");
		NavigationPoint far = Point("4-8");
		StartNavigation();

		// Nothing blocks 1-3 to 3-8, so the route holds only its two ends.
		Assert.Equal(new[] { Block("1-3").transform.position, Block("3-8").transform.position }, Route("1-3", "3-8").NavigationSteps);
		NavigationRoute route = Route("1-3", "7-6");
		// Two points flank the wall; the route goes through the one on 4-8 because it is the
		// shorter way to 7-6.
		Assert.Equal(new[] { Block("1-3").transform.position, far.transform.position, Block("7-6").transform.position }, route.NavigationSteps);
		// 9.44 matches legs of sqrt(34) ≈ 5.83 and sqrt(13) ≈ 3.61 on a one-unit grid addressed by
		// the name parts.
		Assert.Equal(9.44, route.Length, 2);
	}

	[Fact]
	public void RouteGoesStraightPastAWallCornerTheSphereClears()
	{
		BuildWorld(9, "4-0", "4-1", "4-2", "4-3", "4-4", "4-5");
		Point("4-8");
		StartNavigation();

		// The wall runs from 4-0 to 4-5, yet the straight line from 0-2 to 4-7 is expected to pass
		// its end without using the point on 4-8.
		Assert.Equal(new[] { Block("0-2").transform.position, Block("4-7").transform.position }, Route("0-2", "4-7").NavigationSteps);
	}

	[Fact]
	public void SearchPrunesWithTheBoundMeasuredFromItsStart()
	{
		// Going on to c1 would cost 8 + 8.49 + 7.21 = 23.70 to the target, while going via y and
		// d2 costs 8 + 6.40 + 2 + 6.40 = 22.81, so the test needs the final leg to the target
		// counted when choosing between them.
		NavigationPoint r = At(2, 6), x = At(10, 6), c1 = At(16, 12), y = At(14, 1), d2 = At(16, 1);
		Link(r, x);
		Link(x, c1);
		Link(x, y);
		Link(y, d2);
		// One frame lets the new points start before findRoute runs.
		Frames(1);

		NavigationRoute route = r.findRoute(new List<NavigationPoint> { c1, d2 }, new Vector3(20, 0, 6));

		Assert.Equal(new[] { r, x, y, d2 }.Select(p => p.transform.position).Concat(new[] { new Vector3(20, 0, 6) }), route.NavigationSteps);
		Assert.Equal(22.81, route.Length, 2);
	}

	[Theory]
	[InlineData(CubeWorld.TOPSIDENAME, "1-1")]
	[InlineData(CubeWorld.TOPSIDENAME, "2-0")]
	[InlineData(CubeWorld.BOTTOMSIDENAME, "0-0")]
	public void NoRouteAcrossHeightsGroupsOrFaces(string side, string to)
	{
		BuildWorld(3, "1-0", "1-1", "1-2");
		StartNavigation();
		WorldSide other = world.GetSide(side);
		// For the bottom side case, a second 3 x 3 face is built five units below, so the target
		// is on a different face; the top cases aim at the raised row and at the group beyond it.
		if (other != top) {
			other.Size = 3;
			other.Build();
			other.transform.position = new Vector3(0, -5, 0);
		}

		// A null route is expected whether the target differs in height, in block group or in
		// face.
		Assert.Null(Data.FindRoute(Block("0-0").transform.position, Block("0-0"), other.transform.FindChild(to).GetComponent<WorldBlock>()));
	}

	[Fact]
	public void DynamicLinksOnlyWhileTheyReachTheirEndAndNoDisabledPoints()
	{
		BuildWorld(5);
		NavigationPoint a = Point("0-2"), b = Point("2-3"), c = Point("2-0"), d = Point("4-2");
		Link(a, b, true);
		Link(b, d);
		Link(a, c);
		Link(c, d);
		StartNavigation();
		// Reads the first step after the start, which shows which neighbour the route chose.
		System.Func<Vector3> second = () => a.findRoute(new List<NavigationPoint> { d }, d.transform.position).NavigationSteps[1];

		// With nothing in the way, the dynamic link a to b is taken.
		Assert.Equal(b.transform.position, second());
		GameObject blocker = new GameObject("Door", typeof(BoxCollider));
		blocker.layer = LayerMask.NameToLayer("Dynamic Colliders");
		// A collider on the Dynamic Colliders layer placed across the a to b link makes that link
		// unusable, so the route switches to c.
		blocker.transform.position = new Vector3(-1, 0.5f, 0.5f);
		Assert.Equal(c.transform.position, second());
		Object.Destroy(blocker);
		// With the blocker gone, disabling b alone still keeps the route on c.
		b.PointEnabled = false;
		Assert.Equal(c.transform.position, second());
	}

	[Fact]
	public void NavigatorWalksTheRoundedRouteStopsWhilePausedAndCanTurnFirst()
	{
		BuildWorld(9);
		StartPlay("0-0");
		NavigationNavigator nav = player.GetComponent<NavigationNavigator>();
		Vector3 start = player.transform.position;
		NavigationRoute route = new NavigationRoute();
		route.AddStep(start);
		route.AddStep(start + new Vector3(2, 0, 0));
		route.AddStep(start + new Vector3(2, 0, 2));
		// Navigate rounds the three-step route and keeps the given route as the bare one.
		nav.Navigate(route, top.transform);

		// The rounded route has 8 steps where 3 were given, while CurrentBareRoute is the same
		// object that was passed in.
		Assert.Equal(8, nav.CurrentRoute.NavigationSteps.Count);
		Assert.Same(route, nav.CurrentBareRoute);
		Frames(10);
		Near(start + new Vector3(3.2f / 3, 0, 0), player.transform.position);
		// While the level is paused the player must not move, so the same position is expected ten
		// frames later.
		level.Pause();
		Frames(10);
		Near(start + new Vector3(3.2f / 3, 0, 0), player.transform.position);
		level.UnPause();
		Frames(40);
		Near(start + new Vector3(2, 0, 2), player.transform.position);
		Assert.False(nav.IsMoving);
		// The last leg ran along +z, so the player is left facing that way.
		Assert.True(player.transform.forward.z > 0.95f);

		// With rotateAtStart the player first turns in place, so two frames later it is still at
		// the end of the earlier route.
		nav.rotateAtStart = true;
		route = new NavigationRoute();
		route.AddStep(player.transform.position);
		route.AddStep(start);
		nav.Navigate(route, top.transform);
		Frames(2);
		Assert.True(nav.IsRotating);
		Near(start + new Vector3(2, 0, 2), player.transform.position);
		Frames(8);
		// The new route runs from start + (2, 0, 2) back to start, so the facing settles on (-1,
		// 0, -1) normalized before it moves.
		Near(new Vector3(-1, 0, -1).normalized, player.transform.forward);
		Frames(30);
		Near(start, player.transform.position);
		// A route of a single step is still walked to that point.
		route = new NavigationRoute();
		route.AddStep(start + Vector3.right);
		nav.Navigate(route, top.transform);
		Frames(20);
		Near(start + Vector3.right, player.transform.position);
	}

	[Fact]
	public void ClickSendsThePlayerAroundTheWallOrToAClickedObjectElseShowsTheWrongPath()
	{
		BuildWorld(9, "4-3", "4-4", "4-5");
		Point("4-0");
		Point("4-8");
		StartPlay("1-3");
		// The destination cursor is shown only while a clicked route is being followed.
		GameObject cursor = player.DestinationCursor.gameObject;

		Click(Block("7-6").transform.position);
		Assert.True(player.clickSounds.sources[0].isPlaying);
		Assert.True(cursor.activeSelf);
		Near(Block("7-6").transform.position, cursor.transform.position);
		// Start, the point on 4-8 and the clicked block: the bare route keeps the detour around
		// the wall.
		Assert.Equal(3, player.GetComponent<NavigationNavigator>().CurrentBareRoute.NavigationSteps.Count);
		Frames(100);
		Near(Block("7-6").transform.position, player.transform.position);
		Assert.False(cursor.activeSelf);

		// Clicking a wall block has no route, so the wrong-path feedback replaces the position
		// lights and the cursor.
		Click(Block("4-4").transform.position);
		Assert.True(player.wrongSounds.sources[0].isPlaying);
		Assert.Same(player.RedEyeMaterial, player.Eye.renderer.sharedMaterial);
		Assert.True(player.WrongPathLights.activeSelf);
		Assert.False(player.PositionLights.activeSelf || cursor.activeSelf);
		// After 20 frames the normal eye material and position lights are back.
		Frames(20);
		Assert.Same(player.EyeMaterial, player.EyeBall.renderer.sharedMaterial);
		Assert.True(player.PositionLights.activeSelf && !player.WrongPathLights.activeSelf);

		// A clicked object sends the player to the block its world object stands on, here expected
		// to be 7-0.
		WorldObject shop = Make("Shop", typeof(WorldObject)).GetComponent<WorldObject>();
		shop.World = world;
		shop.VerticalPosition = 7;
		shop.UpdatePosition();
		GameObject sign = new GameObject("Sign", typeof(BoxCollider), typeof(NavigationClickableObject));
		sign.layer = LayerMask.NameToLayer("ClickableObject");
		sign.transform.position = new Vector3(0, 0.5f, -3);
		sign.GetComponent<NavigationClickableObject>().worldObject = shop;
		Click(sign.transform.position);
		Frames(80);
		Near(Block("7-0").transform.position, player.transform.position);
	}

	[Fact]
	public void StickMovesThePlayerOneBlockThePushedWayUnlessTheLinkIsBlocked()
	{
		BuildWorld(3);
		GamepadNavigationPoint[] pads = GamepadPoints("1-1", "2-1", "1-2");
		// The link to 1-2 is dynamic and the door collider is placed across it, so only the link
		// to 2-1 is usable.
		pads[0].links = new[] {
			new GamepadNavigationLink { Origin = pads[0], Target = pads[1] },
			new GamepadNavigationLink { Origin = pads[0], Target = pads[2], Dynamic = true } };
		GameObject door = new GameObject("Door", typeof(BoxCollider));
		door.layer = LayerMask.NameToLayer("Dynamic Colliders");
		door.transform.position = new Vector3(0, 0.5f, 0.5f);
		StartPlay("1-1");
		Rewired.Player pad = Rewired.ReInput.players.GetPlayer(0);

		// Each axis is released after one frame, so a push is one short tilt.
		pad.SetAxis("Left Stick Vertical", 1);
		Frames(1);
		// Pushing toward the blocked link only shows the wrong-path lights.
		Assert.True(player.WrongPathLights.activeSelf);
		pad.SetAxis("Left Stick Vertical", 0);
		pad.SetAxis("Left Stick Horizontal", 1);
		Frames(1);
		pad.SetAxis("Left Stick Horizontal", 0);
		Frames(30);
		Near(Block("2-1").transform.position, player.transform.position);
		// A successful push plays the same click sound as a mouse move.
		Assert.True(player.clickSounds.sources[0].isPlaying);
	}

	[Fact]
	public void StickMovesAgainToTheBlockItLeftAfterAClickOrATeleportBroughtThePlayerBack()
	{
		BuildWorld(3);
		GamepadNavigationPoint[] pads = GamepadPoints("1-1", "1-2");
		pads[0].links = new[] { new GamepadNavigationLink { Origin = pads[0], Target = pads[1] } };
		pads[1].links = new[] { new GamepadNavigationLink { Origin = pads[1], Target = pads[0] } };
		StartPlay("1-1");
		Rewired.Player pad = Rewired.ReInput.players.GetPlayer(0);
		// One short push up, then enough frames for a one-block move to finish.
		System.Action push = () => {
			pad.SetAxis("Left Stick Vertical", 1);
			Frames(1);
			pad.SetAxis("Left Stick Vertical", 0);
			Frames(30);
		};

		push();
		Near(Block("1-2").transform.position, player.transform.position);
		// Moving back by click, and later by ClearDestiny and TranslateTo, must leave the stick
		// able to move to 1-2 again from 1-1.
		Click(Block("1-1").transform.position);
		Frames(30);
		Near(Block("1-1").transform.position, player.transform.position);
		push();
		Near(Block("1-2").transform.position, player.transform.position);
		player.ClearDestiny();
		player.TranslateTo(Block("1-1").transform.position);
		push();
		Near(Block("1-2").transform.position, player.transform.position);
	}

	[Fact]
	public void PlayerShowsItIsMovingAndObeysTheHooks()
	{
		BuildWorld(5);
		StartPlay("0-0");
		GameObject antenna = Make("Antenna", typeof(RandomRotator));
		RandomRotator rotator = antenna.GetComponent<RandomRotator>();
		rotator.target = antenna.transform;
		rotator.maxOffsetX = 40;
		rotator.minRotationTime = rotator.maxRotationTime = 1;
		antenna.SetActive(true);
		// The rotator is handed to the player, which is expected to hold it still while moving.
		player.childRotaros = new[] { rotator };
		Frames(10);
		// While the player is idle the rotator has already turned the antenna away from identity.
		Assert.NotEqual(Quaternion.identity, antenna.transform.localRotation);

		Click(Block("4-0").transform.position);
		Frames(1);
		Assert.True(player.movingSound.isPlaying);
		// Once the player moves, the moving sound plays and the antenna is held at identity.
		Assert.Equal(Quaternion.identity, antenna.transform.localRotation);
		CubeWorld on;
		// GetWorldFace returns the face transform the player stands on and outputs its world.
		Assert.Same(top.transform, player.GetWorldFace(out on));
		Assert.Same(world, on);
		player.ForceHideMovementCursor();
		Assert.False(player.DestinationCursor.gameObject.activeSelf);
		// Clearing the navigation points stops the player where it is, silences the moving sound
		// and lets the rotator turn again.
		player.ClearNavigationPoints();
		Vector3 stop = player.transform.position;
		Frames(10);
		Near(stop, player.transform.position);
		Assert.False(player.movingSound.isPlaying);
		Assert.NotEqual(Quaternion.identity, antenna.transform.localRotation);
		// Disabling the player also stops the click sound started by the earlier click.
		player.enabled = false;
		Assert.False(player.clickSounds.sources[0].isPlaying);
	}
}
