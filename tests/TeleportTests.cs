/*
 * Tests pair portals by Destiny and move an item or the player onto one, then step frames and
 * check where it comes out and each portal's status. Portal places each portal at x on the x axis
 * and turns it x degrees, so the twin's position and rotation differ from the entry's. Items start
 * 50 units up, so nothing touches a portal until a test moves it. The last test drives a
 * multi-portal's destination and symbols through its state manager.
 */
using UnityEngine;
using Xunit;
using Symbol = MultiTeleport.TeleportSymbol;

// Teleports: an item or the player walking into a portal comes out of its twin.
public class TeleportTests : GameTest
{
	readonly Level level;

	public TeleportTests() { level = Scene.Level(); }

	static P Portal<P>(float x) where P : AdvancedTeleport
	{
		GameObject go = Make("Portal" + x, typeof(P), typeof(AudioSource));
		go.transform.position = new Vector3(x, 0, 0);
		go.transform.rotation = Quaternion.Euler(0, x, 0);
		go.collider.isTrigger = true;
		P p = go.GetComponent<P>();
		p.teleportEffect = new GameObject("Effect");
		// The effect starts hidden so that its activation on entry can be asserted.
		p.teleportEffect.SetActive(false);
		p.insideMarker = new GameObject("Marker");
		Scene.Fsm(go, "RESET COLOR", "RESTARTLEVEL");
		go.SetActive(true);
		return p;
	}

	// An item, or the player with its navigation and cursor.
	static Transform Item(string tag = "Item")
	{
		GameObject go = Make(tag, typeof(SphereCollider));
		go.tag = tag;
		go.transform.position = Vector3.up * 50;
		if (tag == "Item")
			go.AddComponent<Item>();
		else {
			go.AddComponent<NavigationNavigator>();
			PlayerControl p = go.AddComponent<PlayerControl>();
			p.DestinationCursor = new GameObject("Cursor").transform;
			p.movingSound = go.AddComponent<AudioSource>();
			// The player gets navigation, a cursor and sounds, and both sound slots share one
			// randomizer.
			p.clickSounds = p.wrongSounds = go.AddComponent<soundRandomizer>();
		}
		go.SetActive(true);
		return go.transform;
	}

	[Theory]
	[InlineData("Item")]
	[InlineData("Player")]
	public void AnItemOrThePlayerEnteringAPortalComesOutOfItsTwinAndStaysThere(string tag)
	{
		AdvancedTeleport a = Portal<AdvancedTeleport>(0), b = Portal<AdvancedTeleport>(10);
		a.Destiny = b;
		b.Destiny = a;
		Transform item = Item(tag);
		Frames(1);

		item.position = a.transform.position;
		Frames(1);
		Assert.Equal(AdvancedTeleport.TeleportStatus.Teleporting, a.State);
		Assert.True(a.teleportEffect.activeSelf);
		// Entry starts Teleporting at once: the effect shows and the sound plays once.
		Assert.Equal(1, a.audio.playCount);
		Frames(4);
		Assert.Equal(b.transform.position, item.position);
		// Within four frames the item takes the twin's position and its rotation of 10 degrees
		// about y.
		Assert.Equal(b.transform.rotation, item.rotation);
		Assert.True(b.insideMarker.activeSelf);
		Frames(10);
		Assert.Equal(b.transform.position, item.position);
		Assert.Equal(AdvancedTeleport.TeleportStatus.Idle, a.State);
		// Ten frames on it has not bounced back: the entry portal is Idle while the twin stays
		// Teleporting with the item inside.
		Assert.Equal(AdvancedTeleport.TeleportStatus.Teleporting, b.State);
	}

	// A portal that starts disabled or is disabled moves nothing; one enabled later teleports (through OnTriggerStay).
	[Theory]
	[InlineData(false, null, false)]
	[InlineData(true, "Disable", false)]
	[InlineData(false, "Enable", true)]
	public void ADisabledPortalDoesNothing(bool activeOnStart, string call, bool moves)
	{
		AdvancedTeleport a = Portal<AdvancedTeleport>(0), b = Portal<AdvancedTeleport>(10);
		a.Destiny = b;
		a.isActiveOnStart = activeOnStart;
		Transform item = Item();
		Frames(1);
		if (call != null)
			a.SendMessage(call);

		item.position = a.transform.position;
		Frames(10);
		// Only the row enabled before the item arrives moves it; starting disabled or being
		// disabled leaves the item where it stood.
		Assert.Equal(moves, item.position == b.transform.position);
	}

	[Fact]
	public void AMultiTeleportStateSetsItsColourSymbolsAndDestination()
	{
		MultiTeleport m = Portal<MultiTeleport>(0), first = Portal<MultiTeleport>(10), second = Portal<MultiTeleport>(20);
		MultiTeleportStateManager manager = m.gameObject.AddComponent<MultiTeleportStateManager>();
		manager.states = new[] {
			new MultiTeleportState { destiny = first },
			new MultiTeleportState { color = AdvancedTeleport.TeleportColor.Red, destiny = second, originSymbol = Symbol.TriStar, destinationSymbol = Symbol.Circle },
		};
		Transform item = Item();
		Frames(1);
		// Before any SetState the portal already holds state 0's destination.
		Assert.Same(first, m.Destiny);

		manager.SetState(1);
		// Switching state sends RESET COLOR to the portal's FSM, which the test machine enters as
		// a state of that name.
		Assert.Equal("RESET COLOR", m.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
		Assert.Equal(6, m.FXColorToInt);
		Assert.Equal((int)Symbol.TriStar, m.OriginSymbolToInt);
		Assert.Equal((int)Symbol.Circle, m.DestinationSymbolToInt);
		item.position = Vector3.zero;
		Frames(5);
		// State 1's destination is second at x = 20, where an item placed on the portal now
		// arrives.
		Assert.Equal(second.transform.position, item.position);
	}
}
