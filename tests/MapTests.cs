/*
 * Tests the map's world and level icons. The constructor builds the map controller, a planet and
 * the main camera orbiting it, and makes the keyboard the last controller. Level writes a level's
 * progress into UserData. Icon fills every public field of an icon by reflection with a child
 * part, a named material or a collider mesh, and gives it an FSM with Idle, Over and Go states.
 * Each test writes progress, activates icons, and checks the materials, markers and colliders
 * chosen from that progress, then hover, click or pad input moving an icon to Go or loading a
 * level.
 */
using System;
using System.Reflection;
using HutongGames.PlayMaker;
using Rewired;
using UnityEngine;
using Xunit;

// The map: world icons (WorldSelector) and level icons (LevelSelector) under the orbiting map camera.
public class MapTests : GameTest
{
	// The map scene: its controller, a planet and the main camera orbiting it from 10 units away on -z.
	public MapTests()
	{
		Make("Map", typeof(MapController)).SetActive(true);
		GameObject planet = Make("Planet", typeof(CubeWorld));
		planet.GetComponent<CubeWorld>().CameraDistance = 10;
		planet.SetActive(true);
		GameObject cam = Make("Camera", typeof(Camera), typeof(OrbitMouse));
		cam.tag = "MainCamera";
		cam.GetComponent<OrbitMouse>().target = planet.transform;
		cam.GetComponent<OrbitMouse>().SubCameras = new Subcamera[0];
		cam.SetActive(true);
		Pad(false);
	}

	/// <summary>
	/// The mouse is put here to hover the icons placed at x 0.
	/// </summary>
	static readonly Vector3 Center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

	static void Pad(bool used)
	{
		// GameInput is reset before the controller changes, and the assertion confirms it now
		// reports the controller given.
		GameInput.Reset();
		Player.ControllerHelper pad = ReInput.players.GetPlayer(0).controllers;
		// The keyboard stands in as the controller that is not a pad.
		Controller c = used ? new Joystick(Guid.Empty) : (Controller)new Keyboard();
		if (used)
			pad.AddJoystick((Joystick)c);
		pad.SetLastActiveController(c);
		Assert.Equal(used, GameInput.UsingAController);
	}

	static void Press(string button)
	{
		// The button is held for one frame and released for one, so each call is a separate press.
		ReInput.players.GetPlayer(0).SetButton(button, true);
		Frames(1);
		ReInput.players.GetPlayer(0).SetButton(button, false);
		Frames(1);
	}

	/// <summary>
	/// For example, Level(1, 1, 3, 2, true) unlocks level 1-1 with 3 objectives, completes
	/// objectives 1 and 2, and marks it shown on the map.
	/// </summary>
	static void Level(int world, int level, int objectives, int done, bool shown)
	{
		UserData.UnlockStage(world, level, true);
		UserData.SetLevelObjetiveCount(world, level, objectives);
		for (int o = 1; o <= done; o++)
			UserData.CompleteObjetive(world, level, o, true);
		UserData.setLevelShowedInMap(world, level, shown);
	}

	// An icon as the map holds it: a child part per object slot, a named material per material slot, the big
	// and small collider meshes, and its FSM moving between "Idle" and "Over", and to "Go" when CLICKED.
	static T Icon<T>(string name, float x, float scale, float meshSize) where T : MonoBehaviour
	{
		GameObject go = Make(name, typeof(MeshCollider), typeof(PlayMakerFSM), typeof(T));
		go.transform.position = new Vector3(x, 0, 0);
		go.transform.localScale = Vector3.one * scale;
		T icon = go.GetComponent<T>();
		// Every public field is filled by type. A Material becomes a material named after the
		// field. A Mesh gets bounds of meshSize for fields starting "Big" and of a tenth of that
		// otherwise. A GameObject or a component other than T becomes a new child part named after
		// the field.
		foreach (FieldInfo f in typeof(T).GetFields()) {
			object v = null;
			if (f.FieldType == typeof(Material))
				v = new Material { name = f.Name };
			else if (f.FieldType == typeof(Mesh))
				v = new Mesh { bounds = new Bounds(Vector3.zero, Vector3.one * (f.Name.StartsWith("Big") ? meshSize : meshSize / 10)) };
			else if (f.FieldType == typeof(GameObject) || (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(T))) {
				GameObject part = new GameObject(f.Name);
				part.transform.parent = go.transform;
				// A Transform field takes the part's own transform, because Unity does not add a
				// second Transform with AddComponent.
				v = f.FieldType == typeof(GameObject) ? part : f.FieldType == typeof(Transform) ? part.transform : (object)part.AddComponent(f.FieldType);
			}
			if (v != null)
				f.SetValue(icon, v);
		}
		Fsm fsm = go.GetComponent<PlayMakerFSM>().Fsm;
		fsm.AddState("Idle");
		fsm.AddState("Over");
		fsm.AddState("Go");
		fsm.AddGlobalTransition("MOUSE ENTER", "Over");
		fsm.AddGlobalTransition("MOUSE EXIT", "Idle");
		fsm.AddGlobalTransition("CLICKED", "Go");
		return icon;
	}

	static WorldSelector World(int world, float x)
	{
		// World icons sit at scale 0.03 with a 50-unit big collider mesh, and all of them have 2
		// levels.
		WorldSelector w = Icon<WorldSelector>("World " + world, x, 0.03f, 50);
		w.world = world;
		w.levelCount = 2;
		return w;
	}

	static LevelSelector LevelIcon(int level, float x)
	{
		LevelSelector l = Icon<LevelSelector>("Level " + level, x, 1, 2);
		l.world = 1;
		l.level = level;
		// An icon for an already played level is expected to shrink to this scale.
		l.playedScale = 0.5f;
		return l;
	}

	static string State(Component icon)
	{
		return icon.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName;
	}

	static void Activate(params Component[] parts)
	{
		foreach (Component c in parts)
			c.gameObject.SetActive(true);
		Frames(1);
	}

	[Fact]
	public void WorldIconsShowProgressAndAClickOrThePadTravelsToAReachableWorld()
	{
		// Progress set up below: world 1 holds the current level, unfinished. Both levels of world
		// 2 are done. World 3 has no progress, so it is locked. World 4 has an unfinished level 2
		// and is shown, so it gets the "new" marker.
		UserData.SetCurrentLevel(1, 1);
		Level(1, 1, 1, 0, true);
		Level(2, 1, 1, 1, true);
		Level(2, 2, 1, 1, true);
		Level(4, 2, 1, 0, true);
		foreach (int w in new[] { 1, 2, 4 })
			UserData.setWorldShowedInMap(w, true);
		WorldSelector current = World(1, -6), completed = World(2, 0), locked = World(3, 6), fourth = World(4, 3);
		// The NextWorld chain runs current, locked, fourth, completed; the pad walk below has to
		// end on completed.
		current.NextWorld = locked;
		locked.NextWorld = fourth;
		fourth.NextWorld = completed;
		Activate(current, completed, locked, fourth);

		// Activating the icons records world 3's levelCount of 2 in UserData, even though it has
		// no progress.
		Assert.Equal(2, UserData.GetLevelCount(3));
		Assert.Same(current.currentWorldFrameMaterial, current.levelIconFrameMesh.sharedMaterial);
		Assert.Same(completed.worldIconCompletedMaterial, completed.levelIconFrameMesh.sharedMaterial);
		Assert.Same(fourth.FrameMaterial, fourth.levelIconFrameMesh.sharedMaterial);
		Assert.True(fourth.newIcon.gameObject.activeSelf);
		Assert.False(completed.newIcon.gameObject.activeSelf || completed.undiscoveredIcon.gameObject.activeSelf);
		// A locked world keeps the small collider mesh and hides its level icon.
		Assert.Same(locked.SmallMeshCollider, ((MeshCollider)locked.collider).sharedMesh);
		Assert.False(locked.levelIcon.gameObject.activeSelf);

		Input.SetMousePosition(Center);
		// With the mouse over completed (at x 0), ten frames let it grow from 0.03 to about 0.04
		// and play its over sound.
		Frames(10);
		Assert.True(completed.OverSound.isPlaying);
		Assert.InRange(completed.transform.localScale.x, 0.039f, 0.04f);
		Input.SetMouseButton(0, true);
		Frames(1);
		Assert.Equal("Go", State(completed));
		Assert.Equal(1, completed.SelectionSound.playCount);

		// The icon is set back to Idle so that the pad press can be seen moving it to Go again.
		completed.GetComponent<PlayMakerFSM>().Fsm.SetState("Idle");
		Pad(true);
		Press("Next Planet");
		Assert.Equal("Go", State(completed));
		Assert.Equal(2, completed.SelectionSound.playCount);
		Assert.Equal("Idle", State(locked));
		Assert.Equal("Idle", State(fourth));
		// The keyboard is restored so that later tests start without a pad.
		Pad(false);
	}

	[Fact]
	public void LevelIconsShowObjectivesAndAClickLoadsTheLevel()
	{
		UserData.SetCurrentLevel(1, 1);
		// Level 1-1 has 2 of 3 objectives done; level 1-2 is fully done; level 1-3 is not shown on
		// the map.
		Level(1, 1, 3, 2, true);
		Level(1, 2, 1, 1, true);
		Level(1, 3, 1, 0, false);
		LevelSelector played = LevelIcon(1, 0), completed = LevelIcon(2, 3), unseen = LevelIcon(3, -3);
		// The event controller must hide this decoration when no event runs.
		GameObject eventOnly = new GameObject("Event decoration");
		EventMapController eventMap = Make("Event", typeof(EventMapController)).GetComponent<EventMapController>();
		eventMap.targetObject = eventOnly;
		Activate(played, completed, unseen, eventMap);

		// Only the backgrounds of completed objectives take the completed material: objective 2 of
		// the played level does, objective 3 does not.
		Assert.Same(played.objetiveBackgroundCompletedMaterial, played.objetive2Background.sharedMaterial);
		Assert.NotSame(played.objetiveBackgroundCompletedMaterial, played.objetive3Background.sharedMaterial);
		Assert.False(played.newIcon.gameObject.activeSelf);
		Assert.Equal(0.5f, played.transform.localScale.x);
		Assert.Same(completed.levelIconCompletedMaterial, completed.levelIconFrameMesh.sharedMaterial);
		Assert.False(completed.objetive1.activeSelf || completed.backParticles.activeSelf);
		Assert.False(unseen.levelIcon.gameObject.activeSelf);
		Assert.Same(unseen.SmallMeshCollider, ((MeshCollider)unseen.collider).sharedMesh);
		Assert.False(eventOnly.activeSelf);

		Input.SetMousePosition(Center);
		Frames(10);
		Assert.True(played.overSound.isPlaying);
		// On hover the played icon grows from 0.5 to about 0.7.
		Assert.InRange(played.transform.localScale.x, 0.69f, 0.7f);
		Input.SetMouseButton(0, true);
		Frames(1);

		Assert.True(played.clickSound.isPlaying);
		// A click loads only the loading scene and leaves the chosen level in NextLevel, for that
		// scene to load.
		Assert.Equal(new[] { LevelManager.LOADINGLEVEL }, Application.loadHistory);
		Assert.Equal("1-1", LevelManager.NextLevel);
	}

	[Fact]
	public void PadMovesBetweenNeighbouringLevelsAndLoadsOne()
	{
		UserData.SetCurrentLevel(1, 1);
		Level(1, 1, 1, 0, true);
		Level(1, 2, 1, 0, true);
		LevelSelector first = LevelIcon(1, 0), second = LevelIcon(2, 3);
		first.rightLevel = second;
		Activate(first, second);
		Pad(true);
		// With a pad in use, the icon of the current level, 1-1, takes the highlight within two
		// frames.
		Frames(2);
		Assert.Equal("Over", State(first));

		// GUI RIGHT follows rightLevel, and GUI OK loads that level and makes it the current one.
		Press("GUI RIGHT");
		Assert.Equal("Idle", State(first));
		Assert.Equal("Over", State(second));
		Press("GUI OK");

		Assert.Equal("1-2", LevelManager.NextLevel);
		Assert.Equal(2, UserData.getCurrentLevel());
		Pad(false);
	}
}
