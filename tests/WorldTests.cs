/*
 * Builds small cube world scenes and checks them. BuildWorld puts a Level and a CubeWorld in place
 * and builds an n×n TopSide grid whose blocks are named "v-h", so every helper looks blocks up by
 * name. Point and Link add navigation points on those blocks and link them in both directions.
 * StartPlay must come after BuildWorld, because it reads `world` and the blocks. Click turns a
 * world point into a mouse position for the main camera. WorldTests checks side lookup, block
 * geometry and materials, and three scatter tools.
 */
using System;
using UnityEngine;
using Xunit;

// The cube world scenes that the world, navigation and camera tests share: a level, a world whose TopSide grid is
// built by WorldSide.Build from a block prefab, navigation points, the player and the orbit camera.
public abstract class WorldScene : GameTest
{
	protected static readonly int SideLayer = LayerMask.NameToLayer("WorldSide");
	protected Level level;
	protected CubeWorld world;
	protected WorldSide top;
	protected PlayerControl player;
	protected OrbitMouse orbit;

	// A level and a world at the origin with an n×n TopSide; the named blocks ("v-h") are raised to height 4.
	protected void BuildWorld(int n, params string[] raised)
	{
		GameObject level = Make("Level", typeof(Level));
		this.level = level.GetComponent<Level>();
		// One empty transform fills all four UI slots of Level.
		this.level.blackTexture = this.level.InGameInterface = this.level.PauseMenu = this.level.PauseBackground = new GameObject("ui").transform;
		level.SetActive(true);
		// Template block for the grid: it sits on the WorldSide layer, 1000 units below the origin
		// and turned -90° about x.
		GameObject block = new GameObject("Block", typeof(WorldBlock), typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
		block.layer = SideLayer;
		block.transform.position = new Vector3(0, -1000, 0);
		block.transform.rotation = Quaternion.Euler(-90, 0, 0);
		GameObject w = Make("World", typeof(CubeWorld));
		world = w.GetComponent<CubeWorld>();
		world.WorldSize = n;
		world.CameraDistance = 13;
		world.BlockPrefab = block.transform;
		// The second test expects meshH9 on a block raised to 4 and meshH5 on an unraised block.
		world.meshH5 = new Mesh();
		world.meshH9 = new Mesh();
		top = new GameObject("TopSide", typeof(WorldSide)).GetComponent<WorldSide>();
		top.transform.parent = w.transform;
		// Size has to be set before Build; with n = 3 the side ends up with 9 child blocks.
		top.Size = n;
		top.Build();
		// Raised blocks get height 4 through Raise, so their geometry is updated before the world
		// is activated.
		foreach (string name in raised)
			Raise(name, 4);
		w.SetActive(true);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		// Compares by distance, so any difference under 0.001 in length passes.
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, "expected " + expected + ", got " + actual);
	}

	protected WorldBlock Block(string name)
	{
		return top.transform.FindChild(name).GetComponent<WorldBlock>();
	}

	protected WorldBlock Raise(string name, int height)
	{
		WorldBlock b = Block(name);
		// Setting the height alone changes nothing visible; UpdateBlock applies it.
		b.height = height;
		b.UpdateBlock();
		return b;
	}

	// A navigation point on block "v-h", as the editor bakes it (column holds the first part of the name).
	protected NavigationPoint Point(string name)
	{
		GameObject go = new GameObject("Point " + name);
		go.transform.position = Block(name).transform.position;
		NavigationPoint p = go.AddComponent<NavigationPoint>();
		p.World = world;
		p.WorldSide = CubeWorld.TOPSIDENAME;
		// For "2-0" this gives column 2 and row 0; a name without '-' throws at index 1.
		p.column = int.Parse(name.Split('-')[0]);
		p.row = int.Parse(name.Split('-')[1]);
		// Empty arrays let Link grow them one entry at a time.
		p.links = new NavigationLink[0];
		p.linkedPoints = new NavigationPoint[0];
		return p;
	}

	protected static void Link(NavigationPoint a, NavigationPoint b, bool dynamic = false)
	{
		// Runs twice, once a→b and once b→a, so each point gets a link and a linked point for the
		// other.
		foreach (NavigationPoint[] ab in new[] { new[] { a, b }, new[] { b, a } }) {
			// Origin and Destination are Vector3 copies of the positions at this moment, so moving
			// a point later does not change its links.
			NavigationLink l = new NavigationLink { Target = ab[1], Dynamic = dynamic, Origin = ab[0].transform.position, Destination = ab[1].transform.position };
			ab[0].links = Append(ab[0].links, l);
			ab[0].linkedPoints = Append(ab[0].linkedPoints, ab[1]);
		}
	}

	static T[] Append<T>(T[] a, T item)
	{
		// Array.Resize puts a new array of length + 1 into `a` and copies the old items, so
		// callers must store the returned array, as Link does; a length-0 array becomes length 1.
		Array.Resize(ref a, a.Length + 1);
		a[a.Length - 1] = item;
		return a;
	}

	// The player on block "v-h" with its sounds, eye, lights and cursor, the orbit camera looking at the world (from above by default),
	// the navigation layer and the world interaction; then the first frame.
	protected void StartPlay(string at, float pitch = 90)
	{
		GameObject p = Make("Player", typeof(SphereCollider), typeof(NavigationNavigator), typeof(PlayerControl));
		p.tag = "Player";
		p.transform.position = Block(at).transform.position;
		player = p.GetComponent<PlayerControl>();
		player.DestinationCursor = new GameObject("Cursor").transform;
		player.clickSounds = Sound("click");
		player.wrongSounds = Sound("wrong");
		// The "moving" randomizer holds exactly one AudioSource, which becomes the moving sound.
		player.movingSound = Sound("moving").sources[0];
		player.Eye = new GameObject("Eye", typeof(MeshRenderer));
		player.EyeBall = new GameObject("EyeBall", typeof(MeshRenderer));
		player.PositionLights = new GameObject("PositionLights");
		player.WrongPathLights = new GameObject("WrongPathLights");
		player.EyeMaterial = new Material();
		player.RedEyeMaterial = new Material();
		player.wrongPathNotification = (GamepadNotification)ScriptableObject.CreateInstance(typeof(GamepadNotification));
		// Left rumble falls from 1 to 0 over 0.2, and the right side reuses that curve.
		player.wrongPathNotification.leftRumbleValue = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.2f, 0));
		player.wrongPathNotification.useLeftCurveAsRight = true;
		player.wrongPathNotification.useDualshockColor = false;
		GameObject cam = Make("Camera", typeof(Camera), typeof(OrbitMouse));
		cam.tag = "MainCamera";
		orbit = cam.GetComponent<OrbitMouse>();
		orbit.target = world.transform;
		orbit.InitialVerticalRotation = pitch;
		orbit.SubCameras = new Subcamera[0];
		// Navigation objects are created but not kept in a field.
		new GameObject("Navigation", typeof(NavigationLayer), typeof(WoldInteraction));
		// Player and camera are activated only after all their fields are filled; the single frame
		// then runs their first update.
		p.SetActive(true);
		cam.SetActive(true);
		Frames(1);
	}

	static soundRandomizer Sound(string name)
	{
		soundRandomizer s = new GameObject(name, typeof(AudioSource), typeof(soundRandomizer)).GetComponent<soundRandomizer>();
		s.sources = new[] { s.GetComponent<AudioSource>() };
		return s;
	}

	// A click (press and release) on a world point, through the main camera.
	protected static void Click(Vector3 at)
	{
		Camera cam = Camera.main;
		// Brings the point into camera space, where z is the depth in front of the lens.
		Vector3 local = Quaternion.Inverse(cam.transform.rotation) * (at - cam.transform.position);
		float tan = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		// Perspective projection to pixels: for local (1, 0, 10), a 60° field of view (tan 30° ≈
		// 0.577) and aspect 1, x ends up at (1/5.77 + 1) × 0.5 ≈ 0.587 of Screen.width. A point on
		// the camera axis lands at the centre.
		Input.SetMousePosition(new Vector3((local.x / (local.z * tan * cam.aspect) + 1) * 0.5f * Screen.width, (local.y / (local.z * tan) + 1) * 0.5f * Screen.height, 0));
		// Press in one frame and release in the next, so the button is seen going down and then
		// up.
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.SetMouseButton(0, false);
		Frames(1);
	}
}

// The cube world, its sides and blocks as the editor builds them, world objects, and the scatter tools.
public class WorldTests : WorldScene
{
	[Fact]
	public void WorldFindsItsSidesAndLookAnglesAndAnObjectSitsOnItsBlock()
	{
		BuildWorld(3);
		WorldObject thing = Make("Thing", typeof(WorldObject)).GetComponent<WorldObject>();
		thing.World = world;
		// Vertical position 2 with the default horizontal 0 places the object on block "2-0".
		thing.VerticalPosition = 2;
		thing.HeightOffset = 2;
		thing.Rotation = 90;
		thing.gameObject.SetActive(true);
		Frames(1);

		Assert.Same(top, world.GetSide(CubeWorld.TOPSIDENAME));
		Assert.Same(world.transform.FindChild(CubeWorld.BACKSIDENAME).GetComponent<WorldSide>(), world.GetSide(CubeWorld.BACKSIDENAME));
		Assert.Null(world.GetSide("Inside"));
		// The front side has fixed look angles (155, -22), and an unknown side name gives zero.
		Assert.Equal(new Vector2(155, -22), world.getLookAngles(CubeWorld.FRONTSIDENAME));
		Assert.Equal(Vector2.zero, world.getLookAngles("Inside"));
		Assert.Same(Block("2-0"), thing.Block);
		thing.UpdatePosition();
		Assert.Equal(new Vector3(1, 0.5f, -1), thing.transform.position);
		// A rotation of 90 turns the object's forward to +x.
		Near(new Vector3(1, 0, 0), thing.transform.forward);
	}

	[Fact]
	public void SideBuildsItsGridAndBlocksTakeTheirHeightMeshColliderAndMaterials()
	{
		BuildWorld(3);
		Material plain = new Material(), odd = new Material();
		top.SideMaterial = plain;
		top.RandomMaterials = new[] { odd };
		Block("0-0").height = 4;
		// A block that is lowered and not drawable should end up without a mesh.
		Block("0-1").height = -4;
		Block("0-1").drawable = false;
		top.UpdateGeometry();
		top.ApplyMaterials();

		Assert.Equal(9, top.transform.childCount);
		// getBlockAt(0, 2) and Block("2-0") name the same corner, at x = 1, z = -1 on a 3×3 grid.
		Assert.Equal(new Vector3(1, 0, -1), top.getBlockAt(0, 2).transform.position);
		Assert.Equal(new[] { 2, 0 }, new[] { Block("2-0").VerticalPosition, Block("2-0").HorizontalPosition });
		// Height 4 lifts the block to local y = 1.
		Assert.Equal(1, Block("0-0").transform.localPosition.y);
		Assert.Same(world.meshH9, Block("0-0").GetComponent<MeshFilter>().mesh);
		Assert.Same(world.meshH5, Block("1-1").GetComponent<MeshFilter>().mesh);
		Assert.Null(Block("0-1").GetComponent<MeshFilter>().mesh);
		BoxCollider box = Block("0-0").GetComponent<BoxCollider>();
		Assert.Equal(new Vector3(1, 1, 2.05f), box.size);
		// The centre is minus half of the 2.05 depth, so the collider spans local z from 0 to
		// -2.05.
		Assert.Equal(new Vector3(0, 0, -1.025f), box.center);
		Assert.Same(plain, Block("1-1").renderer.sharedMaterial);
		// Before randomizing, every block has the side material; the random list then puts `odd`
		// on "2-2".
		top.ApplyRandomizedMaterials();
		Assert.Same(odd, Block("2-2").renderer.sharedMaterial);
		// A block's own randomizedMaterials list decides its material; "2-1" has none and keeps
		// `odd`.
		Block("2-2").randomizedMaterials = new[] { plain };
		top.RandomizeRandomBlocks();
		Assert.Same(plain, Block("2-2").renderer.sharedMaterial);
		Assert.Same(odd, Block("2-1").renderer.sharedMaterial);
	}

	[Fact]
	public void ScatterToolsPlaceTheirClones()
	{
		GameObject rock = new GameObject("Rock");
		GameObject star = new GameObject("Star");
		GameObject sky = new GameObject("Sky", typeof(randomDistribution), typeof(RoundBelt), typeof(Constellation));
		sky.transform.position = new Vector3(0, 10, 0);
		new GameObject("old").transform.parent = sky.transform;
		randomDistribution scatter = sky.GetComponent<randomDistribution>();
		scatter.distributionObjects = new[] { rock };
		scatter.copies = 5;
		// Equal minimum and maximum fix distance and scale, so random placement can still be
		// checked exactly.
		scatter.minimunDistanceFromCenter = scatter.maximumDistanceFromCenter = 3;
		scatter.minimumScale = scatter.maximumScale = 2;
		scatter.Populate();

		// The pre-existing "old" child is gone, leaving only the 5 clones.
		Assert.Equal(5, sky.transform.childCount);
		for (int i = 0; i < 5; i++) {
			// The last argument is decimal precision, so distances need to match to 3 places.
			Assert.Equal(3, Vector3.Distance(sky.transform.position, sky.transform.GetChild(i).position), 3);
			Assert.Equal(2, sky.transform.GetChild(i).localScale.x, 3);
		}

		RoundBelt belt = sky.GetComponent<RoundBelt>();
		belt.distributionObjects = new[] { rock };
		belt.copies = 4;
		belt.radius = 2;
		belt.Populate();
		// The belt replaces the scatter's 5 clones with its own 4 children around (0, 10, 0) at
		// radius 2.
		Assert.Equal(4, sky.transform.childCount);
		Transform second = sky.transform.FindChild("object 1").GetChild(0);
		Near(new Vector3(-2, 10, 0), second.position);

		Transform stars = new GameObject("stars").transform;
		stars.parent = sky.transform;
		// This local GameObject hides the inherited CubeWorld field `world`.
		GameObject world = new GameObject("World");
		world.transform.position = new Vector3(100, 0, 0);
		ConstellationPoint point = new GameObject("Point", typeof(ConstellationPoint)).GetComponent<ConstellationPoint>();
		point.transform.position = new Vector3(110, 0, 0);
		Constellation sign = sky.GetComponent<Constellation>();
		sign.referenceWorld = world.transform;
		sign.StarPrefab = star.transform;
		sign.minStarOffset = sign.maxStarOffset = 2;
		// One line through the same point twice gives two stars under "stars".
		sign.lines = new[] { new ConstellationLine { points = new[] { point, point } } };
		sign.GenerateConstellation();
		Assert.Equal(2, stars.childCount);
		// The point sits 10 units from the reference world along +x, and the star offset of 2
		// pushes the star out to x = 112.
		Near(new Vector3(112, 0, 0), stars.GetChild(1).position);
	}
}
