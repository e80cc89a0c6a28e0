/*
 * The test starts a PlaySubtitle action through an FSM event and samples, second by second, which
 * of the group's three lines are showing.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// Subtitles: an FSM's PlaySubtitle shows a group's lines on the player's timing.
public class SubtitleTests : GameTest
{
	[Theory]
	[InlineData(true, "100 110 010 011 001 000 000")]
	[InlineData(false, "100 110 010 011 011 011 011")]
	public void PlaySubtitleShowsTheLinesInTurnAndHidesThemAtTheEndIfAsked(bool hide, string shown)
	{
		GameObject go = Make("Subtitles", typeof(SubtitlePlayer));
		SubtitlePlayer subtitles = go.GetComponent<SubtitlePlayer>();
		GameObject background = new GameObject("Background");
		background.transform.parent = go.transform;
		subtitles.BackgroundObject = background.transform;
		GameObject group = new GameObject("Intro");
		group.transform.parent = go.transform;
		group.AddComponent<SubtitleGroup>().Lines = Enumerable.Range(0, 3).Select(i => new GameObject("Line " + i).transform).ToArray();
		foreach (Transform line in group.GetComponent<SubtitleGroup>().Lines)
			line.parent = go.transform;
		GameObject director = Make("Director", typeof(PlayMakerFSM));
		Fsm fsm = director.GetComponent<PlayMakerFSM>().Fsm;
		fsm.AddState("Idle");
		fsm.AddState("Say", new PlaySubtitle { SubtitlePlayer = subtitles, TextGroupToDisplay = "Intro", HideTextsOnEnd = hide });
		fsm.AddTransition("Idle", "SAY", "Say");
		go.SetActive(true);
		director.SetActive(true);
		Frames(1);
		// Nothing shows before the event: the background and the lines start hidden.
		Assert.False(background.activeSelf || group.GetComponent<SubtitleGroup>().Lines.Any(l => l.gameObject.activeSelf));

		fsm.Event("SAY");
		string seen = "";
		int frames = 0;
		foreach (int second in new[] { 1, 3, 5, 7, 9, 13, 17 }) {
			// Frames accumulate, so each step waits only the gap to the next second: at 30 frames
			// a second, the sample at second 3 waits 3 * 30 - 30 = 60.
			Frames(second * 30 - frames);
			frames = second * 30;
			seen += string.Concat(group.GetComponent<SubtitleGroup>().Lines.Select(l => l.gameObject.activeInHierarchy ? "1" : "0")) + " ";
		}

		Assert.Equal(shown, seen.Trim());
		// With hiding, the last lines and the background go off; without it "011" stays up and the
		// background remains.
		Assert.Equal(!hide, background.activeSelf);
	}
}
