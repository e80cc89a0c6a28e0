/*
 * Tests light barriers. Barrier builds an emitter with one post and one beam, whose state manager
 * holds one state per given type. The theory starts a barrier in an off state, switches it to a
 * state of each beam type, and checks the layer, tag, materials and navigation of the beam, and
 * whether a laser fired along z stops at it. The second test calls LightBarrierLight.UpdateBeam
 * and LightBarrierTower.updateTowerModel on bare objects and checks the positions, meshes,
 * colliders and tags they set.
 */
using System;
using UnityEngine;
using Xunit;
using BT = LightBarrierEmitter.BeamType;
using static LaserTests;

// Light barriers: switching on and off, the type's layer, tag and look, and the beam and tower geometry.
public class LightBarrierTests : GameTest
{
	// An emitter with one post and one beam (3 units ahead on z), its states of the given types, materials named after their fields.
	internal static LightBarrierEmitter Barrier(params BT[] types)
	{
		// The object is activated only after its sound, states, post, beam and materials are all
		// set.
		GameObject go = Make("barrier", typeof(LightBarrierEmitter), typeof(MaterialChanger), typeof(MeshRenderer), typeof(LightBarrierStateManager), typeof(LightBarrierGameState));
		Fsm(go);
		LightBarrierEmitter e = go.GetComponent<LightBarrierEmitter>();
		e.changeSound = Sound(go.transform);
		// One state per type, in the order given; SetState picks one by its index in this array.
		go.GetComponent<LightBarrierStateManager>().states = Array.ConvertAll(types, t => new LightBarrierState { type = t });
		MaterialChanger post = Child(go.transform, "post", typeof(MaterialChanger), typeof(MeshRenderer)).GetComponent<MaterialChanger>();
		// The emitter and the post each get a two-slot material array, and the tests read the
		// barrier look from slot 1.
		foreach (MaterialChanger c in new[] { go.GetComponent<MaterialChanger>(), post }) {
			c.meshToChange = c.GetComponent<MeshRenderer>();
			c.meshToChange.sharedMaterials = new Material[2];
		}
		e.Posts = new[] { post };
		// A laser from the origin along +z stops at z 2.5 when this beam blocks it.
		GameObject beam = Box("barrier beam", V(0, 0, 3), "Untagged", typeof(LightBarrierLight), typeof(MeshRenderer));
		Nav(beam);
		LightBarrierLight light = beam.GetComponent<LightBarrierLight>();
		light.barrierRender = beam.GetComponent<MeshRenderer>();
		light.barrierRender.sharedMaterials = new Material[2];
		beam.SetActive(true);
		e.Beams = new[] { light };
		// Reflection fills the nine fields named kind + part + "Material", such as
		// LockPlayerLightMaterial, and names each material kind + part, so the tests compare
		// materials by name.
		foreach (string kind in new[] { "LockLaser", "LockPlayer", "LockAll" }) {
			foreach (string part in new[] { "Barrier", "Light", "Border" })
				typeof(LightBarrierEmitter).GetField(kind + part + "Material").SetValue(e, new Material { name = kind + part });
		}
		// The posts show this material while the barrier is off.
		e.OffBarrierMaterial = new Material { name = "Off" };
		go.SetActive(true);
		return e;
	}

	/// <summary>
	/// The second value is the material prefix of the look; LockLasers uses the prefix "LockLaser".
	/// The last value says whether the beam stops the laser.
	/// </summary>
	[Theory]
	[InlineData(BT.LockLasers, "LockLaser", "Laser Colliders", "Untagged", true)]
	[InlineData(BT.LockPlayer, "LockPlayer", "Avoid Player", "Dynamic Collider", false)]
	[InlineData(BT.LockAll, "LockAll", "Dynamic Colliders", "Dynamic Collider", true)]
	public void BarrierSwitchedOnTakesTheLayerTagAndLookOfItsType(BT type, string look, string layer, string tag, bool blocksLasers)
	{
		// State 0 is LockAll and state 1 is the type under test. The first frame leaves the
		// barrier off: beam hidden, post "Off", navigation open.
		LightBarrierEmitter e = Barrier(BT.LockAll, type);
		LightBarrierLight light = e.Beams[0];
		LaserBeam laser = Beam("laser", null, Vector3.zero, Vector3.forward);
		Frames(1);
		Assert.False(light.gameObject.activeSelf);
		Assert.Equal("Off", e.Posts[0].meshToChange.sharedMaterials[1].name);
		Assert.True(NavOpen(light));
		Assert.Equal("RESTARTLEVEL", State(e));

		// activeOnStart is set before the switch to state 1, which must turn the barrier on and
		// play the change sound once.
		e.activeOnStart = true;
		e.GetComponent<LightBarrierStateManager>().SetState(1);
		Frames(1);

		Assert.True(light.gameObject.activeSelf);
		Assert.Equal(1, e.changeSound.playCount);
		Assert.Equal(LayerMask.NameToLayer(layer), light.gameObject.layer);
		Assert.Equal(tag, light.tag);
		// The beam renderer takes the light material in slot 0 and the border material in slot 1.
		Assert.Equal(new[] { look + "Light", look + "Border" }, Array.ConvertAll(light.barrierRender.sharedMaterials, m => m.name));
		Assert.Equal(look + "Barrier", e.GetComponent<MeshRenderer>().sharedMaterials[1].name);
		Assert.Equal(look + "Barrier", e.Posts[0].meshToChange.sharedMaterials[1].name);
		// Only a LockLasers barrier leaves the navigation open.
		Assert.Equal(type == BT.LockLasers, NavOpen(light));
		// A blocked laser ends at the beam, 2.5 along z; an unblocked one runs its full 500.
		Assert.Equal(blocksLasers ? 2.5f : 500f, laser.Beam.positions[1].z, 3);
	}

	[Fact]
	public void BarrierBeamAndTowerRebuildTheirGeometryForTheirLayout()
	{
		GameObject go = Make("beam", typeof(LightBarrierLight), typeof(BoxCollider));
		LightBarrierLight light = go.GetComponent<LightBarrierLight>();
		light.type = LightBarrierLight.BarrierType.Left;
		light.orientation = LightBarrierLight.Orientation.TopDown;
		light.LeftMesh = new Mesh();
		Transform container = Child(go.transform, "Barrier container");
		light.barrierRender = Child(container, "mesh", typeof(MeshFilter), typeof(MeshRenderer)).renderer;

		light.UpdateBeam();

		// For a Left beam in the TopDown orientation, the container moves to (0, 0.5, -0.5) and
		// turns 90° about x.
		Near(V(0, 0.5f, -0.5f), container.localPosition);
		Angle(90, container.localEulerAngles.x);
		Assert.Same(light.LeftMesh, light.barrierRender.GetComponent<MeshFilter>().mesh);
		Near(V(0, 0.5f, -0.25f), light.barrierRender.transform.localPosition);
		BoxCollider box = (BoxCollider)go.collider;
		Near(V(0.05f, 0.5f, 1), box.size);
		Near(V(0, 0.75f, 0), box.center);

		GameObject t = Make("tower", typeof(LightBarrierTower), typeof(BoxCollider));
		LightBarrierTower tower = t.GetComponent<LightBarrierTower>();
		tower.FullVerticalTower = new Mesh();
		tower.HalfHorizontalTower = new Mesh();
		tower.TowerMesh = Child(Child(t.transform, "holder"), "mesh", typeof(MeshFilter)).GetComponent<MeshFilter>();

		// VerticalFull shows the full vertical mesh, scales the mesh holder to (3.5, 1, 3.5), and
		// makes the tower a tagged, enabled world collider.
		tower.updateTowerModel(LightBarrierTower.TowerType.VerticalFull);
		Assert.Same(tower.FullVerticalTower, tower.TowerMesh.mesh);
		Near(V(3.5f, 1, 3.5f), tower.TowerMesh.transform.parent.localScale);
		Assert.True(t.collider.enabled);
		Assert.Equal("ColliderObject", t.tag);
		Assert.Equal(LayerMask.NameToLayer("WorldColliders"), t.layer);

		// The same tower switched to Ground has to undo all of that: half mesh, collider off,
		// untagged, default layer 0, and a flat (1, 0.1, 0.2) box.
		tower.updateTowerModel(LightBarrierTower.TowerType.Ground);
		Assert.Same(tower.HalfHorizontalTower, tower.TowerMesh.mesh);
		Assert.False(t.collider.enabled);
		Assert.Equal("Untagged", t.tag);
		Assert.Equal(0, t.layer);
		Near(V(1, 0.1f, 0.2f), ((BoxCollider)t.collider).size);
	}
}
