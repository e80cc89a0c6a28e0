/*
 * Unlocks story holograms by trigger contact and checks the holograms menu. The menu tests cover
 * pad navigation between toggles, right-stick scrolling, and the text shown for locked and
 * unlocked entries. Unlock state goes through UserData, and the pad is a Rewired joystick attached
 * to player 0.
 */
using System;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Story holograms: unlocked by walking into them, read in the holograms menu.
public class HologramTests : GameTest
{
	[Fact]
	public void PlayerEnteringTheStoryBitUnlocksItsHologram()
	{
		GameObject bit = Make("Story bit", typeof(BoxCollider), typeof(StoryBitUnlock));
		// A trigger, so that colliders can overlap it instead of being pushed away.
		bit.collider.isTrigger = true;
		bit.GetComponent<StoryBitUnlock>().UnlockBit = 3;
		bit.transform.position = new Vector3(5, 0, 0);
		GameObject crate = Make("Crate", typeof(BoxCollider)), player = Make("Player", typeof(SphereCollider));
		player.tag = "Player";
		foreach (GameObject go in new[] { bit, crate, player })
			go.SetActive(true);
		Frames(1);

		// An untagged crate inside the trigger unlocks nothing; only the Player-tagged object
		// does.
		crate.transform.position = bit.transform.position;
		Frames(1);
		Assert.False(UserData.IsHologramUnlocked(3));

		player.transform.position = bit.transform.position;
		Frames(1);
		Assert.True(UserData.IsHologramUnlocked(3));
		// Only the bit's own index, 3, is unlocked.
		Assert.False(UserData.IsHologramUnlocked(2));
	}

	[Fact]
	public void PadMovesThroughTheHologramsAndScrollsTheText()
	{
		GameInput.Reset();
		Joystick pad = new Joystick(Guid.Empty);
		Player player = ReInput.players.GetPlayer(0);
		player.controllers.AddJoystick(pad);
		player.controllers.SetLastActiveController(pad);
		Toggle[] toggles = new Toggle[3];
		for (int i = 0; i < toggles.Length; i++)
			toggles[i] = new GameObject("Hologram " + (i + 1)).AddComponent<Toggle>();
		GameObject menu = Make("Holograms", typeof(HologramsNavigator));
		HologramsNavigator navigator = menu.GetComponent<HologramsNavigator>();
		navigator.defaultControl = toggles[0];
		navigator.scrollbar = new GameObject("Scrollbar").AddComponent<Scrollbar>();
		// Scrolling starts at the top, value 1.
		navigator.scrollbar.value = 1;
		navigator.menuOptions = new[] {
			new UnityUIKeyNavigation { SelectedControl = toggles[0], downControl = toggles[1] },
			new UnityUIKeyNavigation { SelectedControl = toggles[1], upControl = toggles[0], downControl = toggles[2] },
		};
		menu.SetActive(true);
		Frames(1);
		Assert.True(toggles[0].isOn);

		// Down is pressed and then released; the selection moves one step, to the second toggle
		// only.
		player.SetButton("GUI DOWN", true);
		Frames(1);
		player.SetButton("GUI DOWN", false);
		Frames(1);
		Assert.True(toggles[1].isOn);
		Assert.False(toggles[2].isOn);

		player.SetAxis("Right Stick Vertical", 1);
		Frames(3);
		// Holding the stick up for three frames lowers the value by 0.3, from 1 to 0.7.
		Assert.Equal(0.7f, navigator.scrollbar.value, 3);

		// With a keyboard as last active controller, GameInput reports no controller in use.
		player.controllers.SetLastActiveController(new Keyboard());
		Assert.False(GameInput.UsingAController);
	}

	[Fact]
	public void HologramTextShowsTheStoryOnceUnlockedElseNotFound()
	{
		// Only hologram 1 is unlocked.
		UserData.UnlockHologram(1, true);
		GameObject screen = Make("Hologram text", typeof(Text), typeof(SetHolographicText));
		SetHolographicText hologram = screen.GetComponent<SetHolographicText>();
		hologram.scrollbar = new GameObject("Scrollbar").AddComponent<Scrollbar>();
		screen.SetActive(true);
		Frames(1);
		Assert.Equal("Hologram 1\nPress Escape\tto go back", screen.GetComponent<Text>().text);

		hologram.SetText(2);
		hologram.scrollbar.value = 0;
		Frames(2);

		Assert.Equal("Hologram not found yet", screen.GetComponent<Text>().text);
		// SetText puts the scrollbar back at the top, undoing the 0 set just before.
		Assert.Equal(1, hologram.scrollbar.value);
	}
}
