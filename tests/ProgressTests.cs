/*
 * Tests exercise the UserData progress store, both directly and through PlayMaker actions, and
 * LevelManager's scene routing. Progress lives in UserData's in-memory slot and in the save file
 * under dataFolder; deleting the slot leaves the file, so a reload shows what was written. The FSM
 * tests put the actions in a Run state and let one frame run them before reading UserData or the
 * FSM's variables. The last test follows menu buttons whose click components forward to load
 * behaviours, counting scenes in Application.loadHistory.
 */
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// Progress: the save file, the FSM actions that record and query progress, achievements, maps, events, holograms.
public class ProgressTests : GameTest
{
	/// <summary>
	/// The file name is fixed, so each test relies on dataFolder starting without it, as the first
	/// test asserts.
	/// </summary>
	string SaveFile { get { return Path.Combine(dataFolder, "savedata_x.dat"); } }

	[Fact]
	public void FirstLoadWithNoFileCreatesIt()
	{
		Assert.False(File.Exists(SaveFile));

		UserData.LoadUserData();

		Assert.True(File.Exists(SaveFile));
		// A fresh slot unlocks nothing, not even level 1-1, and sets the current world and level
		// to 1.
		Assert.False(UserData.IsLevelUnlocked(1, 1));
		Assert.Equal(1, UserData.getCurrentWorld());
		Assert.Equal(1, UserData.getCurrentLevel());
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
		UserData.setChallengeData(2, 3, 12.5f);
		UserData.SaveGameData();

		// Clearing memory first means every true value read after the load must come from the
		// file, not from leftover state.
		UserData.DeleteUserData();
		Assert.False(UserData.IsLevelUnlocked(2, 3));
		UserData.LoadUserData();

		Assert.True(UserData.IsLevelUnlocked(2, 3));
		// Only what was stored comes back: unlocking 2-3 does not unlock 2-2, and completing
		// objective 2 leaves objective 1 open.
		Assert.False(UserData.IsLevelUnlocked(2, 2));
		Assert.True(UserData.IsObjetiveCompleted(2, 3, 2));
		Assert.False(UserData.IsObjetiveCompleted(2, 3, 1));
		Assert.True(UserData.worldHasBeenShowedInMap(2));
		Assert.True(UserData.levelHasBeenShowedInMap(2, 3));
		Assert.True(UserData.IsHologramUnlocked(4));
		Assert.False(UserData.IsHologramUnlocked(3));
		Assert.Equal(12.5f, UserData.getChallengeData(2, 3));
	}

	// A level's state machine: its first state runs the actions, then FINISHED leads to "Done".
	static PlayMakerFSM RunState(PlayMakerFSM fsm, params FsmStateAction[] actions)
	{
		fsm.Fsm.AddState("Run", actions);
		fsm.Fsm.AddState("Done");
		fsm.Fsm.AddTransition("Run", "FINISHED", "Done");
		fsm.gameObject.SetActive(true);
		// One frame lets the FSM enter Run, run its actions and follow FINISHED; callers check
		// that ActiveStateName is Done where it matters.
		Frames(1);
		return fsm;
	}

	static PlayMakerFSM Machine()
	{
		return Make("LevelFSM", typeof(PlayMakerFSM)).GetComponent<PlayMakerFSM>();
	}

	static void Complete(int world, int level, int objectives, int done)
	{
		UserData.UnlockStage(world, level, true);
		UserData.SetLevelObjetiveCount(world, level, objectives);
		// Objectives are numbered from 1, so done = 1 completes only objective 1.
		for (int o = 1; o <= done; o++)
			UserData.CompleteObjetive(world, level, o, true);
	}

	[Fact]
	public void StateMachineRecordsProgress()
	{
		RunState(Machine(),
			new SetWorldLevelCount { world = 2, level = 5 },
			new UnLockLevel { world = 2, level = 3, unlock = true },
			new SetLevelCompleted { WorldNumber = 2, LevelNumber = 3, LevelObjetives = 2, storeBool1 = true, storeBool2 = false, storeBool3 = true },
			new SetCurrentWorld { world = 2 },
			new SetWorldAsShownInMap { world = 2, setAsShown = true },
			new SetLevelAsShownInMap { world = 2, level = 3, setAsShown = true });

		Assert.Equal(5, UserData.GetLevelCount(2));
		Assert.True(UserData.IsLevelUnlocked(2, 3));
		Assert.Equal(2, UserData.GetLevelObjetiveCount(2, 3));
		Assert.True(UserData.IsObjetiveCompleted(2, 3, 1));
		Assert.False(UserData.IsObjetiveCompleted(2, 3, 2));
		// Objective 3 lies above the stored count of 2: dropped.
		Assert.False(UserData.IsObjetiveCompleted(2, 3, 3));
		Assert.Equal(2, UserData.getCurrentWorld());
		// SetCurrentWorld changes only the world; the current level stays at its default of 1.
		Assert.Equal(1, UserData.getCurrentLevel());
		Assert.True(UserData.worldHasBeenShowedInMap(2));
		Assert.True(UserData.levelHasBeenShowedInMap(2, 3));
	}

	[Fact]
	public void StateMachineQueriesProgressIntoItsVariables()
	{
		Complete(3, 4, 1, 1);
		UserData.SetCurrentLevel(4, 2);
		UserData.setWorldShowedInMap(3, true);
		PlayMakerFSM fsm = Machine();
		FsmBool levelUnlocked = fsm.Fsm.AddVariable(new FsmBool("levelUnlocked"));
		FsmBool worldUnlocked = fsm.Fsm.AddVariable(new FsmBool("worldUnlocked"));
		// lockedWorld and hiddenLevel start true, so reading false proves that the actions
		// overwrote them rather than left the defaults.
		FsmBool lockedWorld = fsm.Fsm.AddVariable(new FsmBool("lockedWorld") { Value = true });
		FsmBool completed = fsm.Fsm.AddVariable(new FsmBool("completed"));
		FsmBool worldShown = fsm.Fsm.AddVariable(new FsmBool("worldShown"));
		FsmBool hiddenLevel = fsm.Fsm.AddVariable(new FsmBool("hiddenLevel") { Value = true });
		FsmInt world = fsm.Fsm.AddVariable(new FsmInt("world"));

		RunState(fsm,
			new IsLevelUnlocked { world = 3, level = 4, storeResult = levelUnlocked },
			new IsWorldUnlocked { world = 3, storeResult = worldUnlocked },
			new IsWorldUnlocked { world = 5, storeResult = lockedWorld },
			new CheckLevelCompleted { WorldNumber = 3, LevelNumber = 4, storeBool = completed },
			new WorldHasBeenShown { world = 3, storeResult = worldShown },
			new LevelHasBeenShown { world = 3, level = 5, storeResult = hiddenLevel },
			new GetCurrentWorld { world = world });

		Assert.Equal("Done", fsm.Fsm.ActiveStateName);
		Assert.True(levelUnlocked.Value && worldUnlocked.Value && completed.Value && worldShown.Value);
		Assert.False(lockedWorld.Value || hiddenLevel.Value);
		// SetCurrentLevel(4, 2) made world 4 current, so GetCurrentWorld stores 4, not the 3 whose
		// level was completed.
		Assert.Equal(4, world.Value);
	}

	[Fact]
	public void DeleteUserDataActionWipesTheSlotThenLoadUserDataReadsTheFileBack()
	{
		UserData.SetLevelCount(9, 1);
		Complete(9, 1, 1, 1);
		// With world 9's single level complete, UpdateAchievements counts the game as finished.
		GameAchievementManager.UpdateAchievements();
		Assert.True(GameAchievementManager.IsGameFinished);
		UserData.SaveGameData();

		RunState(Machine(), new DeleteUserData());

		Assert.False(UserData.IsLevelUnlocked(9, 1));
		Assert.Equal(0, UserData.GetLevelCount(9));
		// The delete action also clears the finished flag, and world 9's level count drops to 0.
		Assert.False(GameAchievementManager.IsGameFinished);

		Make("Boot", typeof(LoadUserData)).SetActive(true);
		Frames(1);

		// Activating the LoadUserData component reloads the file saved before the wipe.
		Assert.True(UserData.IsLevelCompleted(9, 1));
	}

	// A menu button: its click component hands the click to the behaviour.
	static SELSAVIAGuiClickComponent Button(System.Type behaviour)
	{
		GameObject go = Make("Button", typeof(GUITexture), behaviour);
		SELSAVIAGuiClickComponent click = go.GetComponent<SELSAVIAGuiClickComponent>();
		// With no click delay, the forwarded click reaches the behaviour within the one frame the
		// test waits.
		click.clickDelay = 0;
		click.OnClickBehaviors = new[] { (MonoBehaviour)go.GetComponent(behaviour) };
		return click;
	}

	[Fact]
	public void LevelsLoadThroughTheLoadingSceneAndContinueReturnsToTheLastOne()
	{
		Make("Achievements", typeof(GameAchievementManager)).SetActive(true);
		SELSAVIAGuiClickComponent continueButton = Button(typeof(GuiContinueLastGameOnClick));
		continueButton.gameObject.SetActive(true);
		Frames(1);
		// With nothing played yet, the continue button hides itself on its first frame.
		Assert.False(continueButton.gameObject.activeSelf);
		UserData.UnlockStage(2, 1, true);

		LevelManager.LoadLevel("2-1");
		LevelManager.LoadMainMenu();

		// Each load passes through LoadingScene, and the real destination waits in NextLevel.
		Assert.Equal(new[] { "LoadingScene", "LoadingScene" }, Application.loadHistory);
		Assert.Equal(LevelManager.MAINMENULEVEL, LevelManager.NextLevel);
		Assert.Equal("2-1", LevelManager.GetLastPlayedStage());
		// Loading 2-1 also records it as the last played stage and unlocks the world 2 start
		// achievement.
		Assert.True(GameAchievementManager.IsAchievementUnlocked("World_2_start"));

		continueButton = Button(typeof(GuiContinueLastGameOnClick));
		continueButton.gameObject.SetActive(true);
		Frames(1);
		continueButton.DoClick();
		Frames(1);
		Assert.Equal("2-1", LevelManager.NextLevel);

		SELSAVIAGuiClickComponent mapButton = Button(typeof(SELSAVIAGuiLoadLevelOnClick));
		mapButton.GetComponent<SELSAVIAGuiLoadLevelOnClick>().LevelName = LevelManager.MAPLEVEL;
		mapButton.gameObject.SetActive(true);
		Frames(1);
		mapButton.DoClick();
		Frames(1);
		// Loading the map through a button makes the map the last played stage, so ContinueGame
		// below sends the player to MAPLEVEL.
		Assert.Equal(LevelManager.MAPLEVEL, LevelManager.GetLastPlayedStage());

		LevelManager.LoadChallengeMap();
		LevelManager.LoadMap();
		LevelManager.ContinueGame();
		Assert.Equal(LevelManager.MAPLEVEL, LevelManager.NextLevel);
		// The seven loads are 2-1, the main menu, the continue click, the map click, the challenge
		// map, the map and ContinueGame.
		Assert.Equal(7, Application.loadHistory.Count);
	}
}
