using System.IO;
using UnityEngine;
using Xunit;

// Progress: the save file, the FSM actions that record and query progress, achievements, maps, events, holograms.
public class ProgressTests : GameTest
{
	string SaveFile { get { return Path.Combine(dataFolder, "savedata_x.dat"); } }

	[Fact]
	public void FirstLoadWithNoFileCreatesIt()
	{
		Assert.False(File.Exists(SaveFile));

		UserData.LoadUserData();

		Assert.True(File.Exists(SaveFile));
		Assert.False(UserData.IsLevelUnlocked(1, 1));
	}

	[Fact]
	public void ProgressSurvivesSaveThenLoadThroughTheFile()
	{
		UserData.LoadUserData();
		UserData.SetLevelCount(2, 3);
		UserData.UnlockStage(2, 3, true);
		UserData.SetLevelObjetiveCount(2, 3, 2);
		UserData.CompleteObjetive(2, 3, 2, true);
		UserData.setWorldShowedInMap(2, true);
		UserData.setLevelShowedInMap(2, 3, true);
		UserData.UnlockHologram(4, true);
		UserData.SaveGameData();

		UserData.DeleteUserData();
		Assert.False(UserData.IsLevelUnlocked(2, 3));
		UserData.LoadUserData();

		Assert.True(UserData.IsLevelUnlocked(2, 3));
		Assert.False(UserData.IsLevelUnlocked(2, 2));
		Assert.True(UserData.IsObjetiveCompleted(2, 3, 2));
		Assert.False(UserData.IsObjetiveCompleted(2, 3, 1));
		Assert.True(UserData.worldHasBeenShowedInMap(2));
		Assert.True(UserData.levelHasBeenShowedInMap(2, 3));
		Assert.True(UserData.IsHologramUnlocked(4));
		Assert.False(UserData.IsHologramUnlocked(3));
	}
}
