/*
 * Builds level 3-2, two event items on trigger spheres and a counter, then walks a tagged player
 * onto each item. Taking an item hides its child gift. Only after both items are taken does
 * UserData report the event completed for world 3, level 2 with third argument 1. The second test
 * activates event-gated objects and expects the flagged enabler, and the HUD's behaviour and
 * texture, to be off after one frame, while the plain enabler stays active.
 */
using UnityEngine;
using Xunit;

// Seasonal events: event items that the player picks up, the counter that records the level's event, and the
// objects that only an event shows.
public class EventTests : GameTest
{
	static EventItem Item(float x)
	{
		GameObject go = Make("Event item", typeof(SphereCollider), typeof(EventItem));
		go.transform.position = new Vector3(x, 0, 0);
		go.collider.isTrigger = true;
		EventItem item = go.GetComponent<EventItem>();
		item.targetObject = new GameObject("Gift");
		// As a child, the gift's hiding is checked through activeInHierarchy.
		item.targetObject.transform.parent = go.transform;
		return item;
	}

	[Fact]
	public void PlayerTakingEveryEventItemRecordsTheLevelsEvent()
	{
		Level level = Make("Level", typeof(Level)).GetComponent<Level>();
		level.WorldNumber = 3;
		level.LevelNumber = 2;
		level.blackTexture = new GameObject("Black").transform;
		EventItem first = Item(5), second = Item(10);
		GameObject counter = Make("Counter", typeof(EventItemCounter));
		GameObject player = Make("Player", typeof(SphereCollider));
		player.tag = "Player";
		foreach (GameObject go in new[] { level.gameObject, first.gameObject, second.gameObject, counter, player })
			go.SetActive(true);
		// One frame lets the level and counter start before the player moves.
		Frames(1);

		player.transform.position = new Vector3(5, 0, 0);
		Frames(1);
		Assert.True(first.IsTaken);
		Assert.False(first.targetObject.activeInHierarchy);
		Assert.True(second.targetObject.activeInHierarchy);
		// Taking one of the two items is not enough to record the event.
		Assert.False(UserData.IsEventCompleted(3, 2, 1));

		player.transform.position = new Vector3(10, 0, 0);
		Frames(1);
		Assert.True(UserData.IsEventCompleted(3, 2, 1));
	}

	[Fact]
	public void WhatAnEventShowsStartsHidden()
	{
		GameObject flagged = Make("Event only", typeof(EventItemEnabler)), plain = Make("Always", typeof(EventItemEnabler));
		flagged.GetComponent<EventItemEnabler>().enableOnGameEvent = true;
		GameObject hud = Make("Hud", typeof(GUITexture), typeof(EventItem), typeof(EnableBehaviorOnEvent), typeof(EnableTextureOnEvent));
		EnableBehaviorOnEvent behaviours = hud.GetComponent<EnableBehaviorOnEvent>();
		behaviours.enableBehaviors = true;
		behaviours.behaviours = new MonoBehaviour[] { hud.GetComponent<EventItem>() };
		EnableTextureOnEvent texture = hud.GetComponent<EnableTextureOnEvent>();
		texture.enableBehaviors = true;
		texture.texture = hud.guiTexture;
		foreach (GameObject go in new[] { flagged, plain, hud })
			go.SetActive(true);

		Frames(1);

		Assert.False(flagged.activeSelf);
		Assert.True(plain.activeSelf);
		Assert.False(hud.GetComponent<EventItem>().enabled);
		Assert.False(hud.guiTexture.enabled);
	}
}
