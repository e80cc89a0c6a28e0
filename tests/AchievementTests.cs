using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Achievements: GameAchievementManager derives them from progress; scenes update them and unlock extras.
public class AchievementTests : GameTest
{
	// The boot scene's manager: its Start builds the achievement table and keeps it across loads.
	public AchievementTests()
	{
		Make("Achievements", typeof(GameAchievementManager)).SetActive(true);
		Frames(1);
	}

	// "w-l:o/d" unlocks level l of world w (which gets l levels at least), with o objectives and the first d done.
	static void Progress(string levels)
	{
		foreach (string spec in levels.Split(' ')) {
			int[] n = spec.Split('-', ':', '/').Select(int.Parse).ToArray();
			UserData.SetLevelCount(n[0], Math.Max(n[1], UserData.GetLevelCount(n[0])));
			UserData.UnlockStage(n[0], n[1], true);
			UserData.SetLevelObjetiveCount(n[0], n[1], n[2]);
			for (int o = 1; o <= n[3]; o++)
				UserData.CompleteObjetive(n[0], n[1], o, true);
		}
	}

	// The achievements the game has recorded, by the names the platform knows them by (the enum's).
	static string Unlocked()
	{
		return string.Join(" ", Enum.GetNames(typeof(GameAchievementManager.Achievement)).Where(a => PlayerPrefs.GetInt("Achievement " + a) == 1));
	}

	[Fact]
	public void ScenesUpdateAchievementsAndUnlockExtrasByCompletion()
	{
		GameAchievementManager.ClearProgress();
		Progress("2-1:1/0 9-1:1/1");
		GameObject finished = new GameObject("Ending"), puzzles = new GameObject("Bonus");
		GameObject scene = Make("Menu", typeof(UpdateAchievementsOnLoad), typeof(UnlockByCompletion), typeof(UnlockByCompletion));
		UnlockByCompletion[] unlocks = scene.GetComponents<UnlockByCompletion>();
		unlocks[0].WhenGameFinised = true;
		unlocks[0].unlockList = new[] { finished };
		unlocks[1].WhenAllPuzzlesCompleted = true;
		unlocks[1].unlockList = new[] { puzzles };
		scene.SetActive(true);

		Frames(1);

		Assert.True(GameAchievementManager.IsAchievementUnlocked("World_2_start"));
		Assert.True(GameAchievementManager.IsAchievementUnlocked("World_9"));
		Assert.False(GameAchievementManager.IsAchievementUnlocked("World_2"));
		Assert.True(finished.activeSelf);
		Assert.False(puzzles.activeSelf);
	}

	// Started worlds, completed worlds (a level with no objectives is never completed), two exits, hard levels.
	[Theory]
	[InlineData("5-1:0/0", "World_5_start")]
	[InlineData("5-1:1/1", "World_5_start World_5")]
	[InlineData("4-3:1/1", "World_4_one World_4_start")]
	[InlineData("8-2:2/1", "World_8_start")]
	[InlineData("3-1:2/2", "World_3_start World_3 Two_exits")]
	[InlineData("3-1:3/2", "World_3_start")]
	[InlineData("2-2:3/1 2-7:1/1 3-3:1/1 3-6:1/1 3-9:1/1 3-10:1/1 3-11:1/1 5-3:1/1 5-6:1/1 5-7:1/1 7-3:1/1", "Hard_one Unlock")]
	[InlineData("2-2:1/1 2-7:1/1 3-3:1/1 3-6:1/1 3-9:1/1 3-10:1/1 3-11:1/1 5-3:1/1 5-6:1/1 5-7:1/1 7-3:1/1", "Hard_one All_hards Unlock")]
	public void AchievementsFollowTheirConditions(string levels, string achievements)
	{
		Progress(levels);

		GameAchievementManager.UpdateAchievements();

		Assert.Equal(achievements, Unlocked());
	}

	[Fact]
	public void ClearingForgetsUnlockedAchievements()
	{
		GameAchievementManager.UnlockAchievement("Dead");
		GameAchievementManager.UnlockAchievement("Ring");
		GameAchievementManager.UnlockAchievement("No_such_one");

		GameAchievementManager.ClearAchievement("Dead");
		Assert.Equal("Ring", Unlocked());
		GameAchievementManager.ClearAchievements();
		Assert.Equal("", Unlocked());
		Assert.False(GameAchievementManager.IsAchievementUnlocked("Ring"));
	}
}
