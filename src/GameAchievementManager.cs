/*
 * Works out achievement unlocks from saved level progress and stores each unlock as a PlayerPrefs
 * flag. Start keeps the object across scene loads and fills a static table from each id string to
 * its enum value. The string-based unlock, check and single clear all go through that table, so
 * unknown ids, or calls made before Start runs, do nothing. UpdateAchievements asks UserData about
 * unlocked and completed levels, exits and events. It then unlocks the matching achievements and
 * sets three static flags, which the read-only properties expose until ClearProgress resets them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAchievementManager : MonoBehaviour {

	/// <summary>
	/// Each member's name is also the id string callers pass and the suffix of its PlayerPrefs key,
	/// so renaming a member changes its stored key and loses earlier unlocks.
	/// </summary>
	public enum Achievement {
		World_2_start,
		World_2,
		World_3_start,
		World_3,
		World_5_start,
		World_5,
		World_7_start,
		World_7,
		World_9_start,
		World_9,
		All_puzzles,
		All_levels,
		Two_exits,
		Hard_one,
		All_hards,
		World_4_one,
		World_4,
		World_8_one,
		World_8,
		Grateful,
		World_4_start,
		World_8_start,
		Dark_side,
		Dead,
		Unlock,
		PAC,
		Survive,
		Ring,
		World_1,
		SEASON_EVENT_1
	}


	/// <summary>
	/// These flags are set only by UpdateAchievements and only to true; ClearProgress is the only
	/// thing that sets them back to false.
	/// </summary>
	static bool GameFinished = false;
	static bool AllLevelsExplored = false;
	static bool AllPuzzlesCompleted = false;
	
	void Start () {
		GameObject.DontDestroyOnLoad(this);
		// A new dictionary is built each time, so a second instance's Start replaces the table
		// instead of failing on duplicate keys.
		achievementList = new Dictionary<string, Achievement>();
		achievementList.Add("World_2_start", Achievement.World_2_start);
		achievementList.Add("World_2", Achievement.World_2);
		achievementList.Add("World_3_start", Achievement.World_3_start);
		achievementList.Add("World_3", Achievement.World_3);
		achievementList.Add("World_5_start", Achievement.World_5_start);
		achievementList.Add("World_5", Achievement.World_5);
		achievementList.Add("World_7_start", Achievement.World_7_start);
		achievementList.Add("World_7", Achievement.World_7);
		achievementList.Add("World_9_start", Achievement.World_9_start);
		achievementList.Add("World_9", Achievement.World_9);
		achievementList.Add("All_puzzles", Achievement.All_puzzles);
		achievementList.Add("All_levels", Achievement.All_levels);
		achievementList.Add("Two_exits", Achievement.Two_exits);
		achievementList.Add("Hard_one", Achievement.Hard_one);
		achievementList.Add("All_hards", Achievement.All_hards);
		achievementList.Add("World_4_one", Achievement.World_4_one);
		achievementList.Add("World_4", Achievement.World_4);
		achievementList.Add("World_8_one", Achievement.World_8_one);
		achievementList.Add("World_8", Achievement.World_8);
		achievementList.Add("Grateful", Achievement.Grateful);
		achievementList.Add("World_4_start", Achievement.World_4_start);
		achievementList.Add("World_8_start", Achievement.World_8_start);
		achievementList.Add("Dark_side", Achievement.Dark_side);
		achievementList.Add("Dead", Achievement.Dead);
		achievementList.Add("Unlock", Achievement.Unlock);
		achievementList.Add("PAC", Achievement.PAC);
		achievementList.Add("Survive", Achievement.Survive);
		achievementList.Add("Ring", Achievement.Ring);
		achievementList.Add("World_1", Achievement.World_1);
		achievementList.Add("SEASON_EVENT_1", Achievement.SEASON_EVENT_1);
	}
	
	public static void UpdateAchievements()
	{
		if (UserData.IsLevelUnlocked(2,1))
		{
			GameAchievementManager.UnlockAchievement("World_2_start");
		}

		if (UserData.IsLevelUnlocked(3,1))
		{
			GameAchievementManager.UnlockAchievement("World_3_start");
		}

		// The world 4 and world 8 start achievements accept any of several unlocked levels, while
		// every other start achievement needs level 1 of its world.
		if (
			UserData.IsLevelUnlocked(4,1) ||
			UserData.IsLevelUnlocked(4,2) ||
			UserData.IsLevelUnlocked(4,3) ||
			UserData.IsLevelUnlocked(4,4) ||
			UserData.IsLevelUnlocked(4,5) ||
			UserData.IsLevelUnlocked(4,6)
		)
		{
			GameAchievementManager.UnlockAchievement("World_4_start");
		}

		if (UserData.IsLevelUnlocked(5,1))
		{
			GameAchievementManager.UnlockAchievement("World_5_start");
		}

		if (UserData.IsLevelUnlocked(7,1))
		{
			GameAchievementManager.UnlockAchievement("World_7_start");
		}

		if (
			UserData.IsLevelUnlocked(8,1) ||
			UserData.IsLevelUnlocked(8,2) ||
			UserData.IsLevelUnlocked(8,3) ||
			UserData.IsLevelUnlocked(8,4) ||
			UserData.IsLevelUnlocked(8,5)
		)
		{
			GameAchievementManager.UnlockAchievement("World_8_start");
		}

		if (UserData.IsLevelUnlocked(9,1))
		{
			GameAchievementManager.UnlockAchievement("World_9_start");
		}

		// These arrays are indexed by world minus one, so world 1 is index 0 and world 9 is index
		// 8.
		bool[] zoneOngoing = new bool[9];
		bool[] zoneCompleted = new bool[9];
		bool allEventsCompleted = true;
		bool hasMultipleExits = false;
		bool doneWorldFour = false;
		bool doneWorldEight = false;




		// Each world starts out as both ongoing and completed. The first level with no completed
		// objective clears ongoing, and the first level not completed clears completed. Example: a
		// world whose three levels have objective counts 1, 2 and 0 ends up not ongoing.
		for(int z = 1; z <= 9; z++)
		{
			int zoneIndex = z-1;
			zoneOngoing[zoneIndex] = true;
			zoneCompleted[zoneIndex] = true;

			int numLevels = UserData.GetLevelCount(z);


			for(int l = 1; l <= numLevels; l++)
			{
				bool levelCompleted = UserData.IsLevelCompleted(z,l);
				int exits = UserData.GetLevelCompletedObjetiveCount(z,l);
				bool eventfound = UserData.IsEventCompleted(z,l,1);
				zoneOngoing[zoneIndex] = zoneOngoing[zoneIndex] && (exits > 0);
				zoneCompleted[zoneIndex] = zoneCompleted[zoneIndex] && levelCompleted;
				// This flag covers every level of every world, so a single level without event 1
				// blocks the season event achievement.
				allEventsCompleted = allEventsCompleted && eventfound;

				if (z == 4 && levelCompleted) doneWorldFour = true;
				if (z == 8 && levelCompleted) doneWorldEight = true;
				// A completed level with more than one completed objective is enough for
				// Two_exits.
				if (exits > 1 && levelCompleted) hasMultipleExits = true;
			}

			// A world that reports no levels would otherwise keep its true starting values, so it
			// is forced to not ongoing and not completed, and it also blocks the event
			// achievement.
			if (numLevels <= 0)
			{
				zoneOngoing[zoneIndex] = false;
				zoneCompleted[zoneIndex] = false;
				allEventsCompleted = false;
			} 
		}

	
		if (hasMultipleExits) GameAchievementManager.UnlockAchievement("Two_exits");
		if (doneWorldFour) GameAchievementManager.UnlockAchievement("World_4_one");
		if (doneWorldEight) GameAchievementManager.UnlockAchievement("World_8_one");					

		// Index 5, which is world 6, is never read, so world 6 has no achievement of its own and
		// doesn't count toward All_levels or All_puzzles.
		if (zoneCompleted[0]) GameAchievementManager.UnlockAchievement("World_1");
		if (zoneCompleted[1]) GameAchievementManager.UnlockAchievement("World_2");
		if (zoneCompleted[2]) GameAchievementManager.UnlockAchievement("World_3");
		if (zoneCompleted[3]) GameAchievementManager.UnlockAchievement("World_4");
		if (zoneCompleted[4]) GameAchievementManager.UnlockAchievement("World_5");
		if (zoneCompleted[6]) GameAchievementManager.UnlockAchievement("World_7");
		if (zoneCompleted[7]) GameAchievementManager.UnlockAchievement("World_8");
		// Completing world 9 also marks the game as finished for IsGameFinished.
		if (zoneCompleted[8]) {
			GameAchievementManager.UnlockAchievement("World_9");
			GameFinished = true;
			}


		//All_levels
		if (
			zoneOngoing[0] &&
			zoneOngoing[1] &&
			zoneOngoing[2] &&
			zoneOngoing[3] &&
			zoneOngoing[4] &&
			zoneOngoing[6] &&
			zoneOngoing[7] &&
			zoneOngoing[8]
		)
		{
			// All_levels needs at least one completed objective in every level of the eight worlds
			// checked, not full completion.
			GameAchievementManager.UnlockAchievement("All_levels");
			AllLevelsExplored = true;
		}

		//All_puzzles
		if (
			zoneCompleted[0] &&
			zoneCompleted[1] &&
			zoneCompleted[2] &&
			zoneCompleted[3] &&
			zoneCompleted[4] &&
			zoneCompleted[6] && 
			zoneCompleted[7] &&
			zoneCompleted[8]
		)
		{
			// All_puzzles needs every level of those eight worlds completed, which also satisfies
			// each of their World_n conditions in the same pass.
			GameAchievementManager.UnlockAchievement("All_puzzles");	
			AllPuzzlesCompleted = true;
		}

		
		//Hard_one
		bool hardOne = UserData.GetLevelCompletedObjetiveCount(2,2) > 0;
		// Eleven fixed levels are checked here. Reaching any objective on one of them unlocks
		// Hard_one, while All_hards needs all eleven completed.
		bool allHardsCompleted = UserData.IsLevelCompleted(2,2);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(2,7) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(2,7);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(3,3) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(3,3);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(3,6) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(3,6);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(3,9) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(3,9);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(3,10) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(3,10);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(3,11) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(3,11);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(5,3) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(5,3);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(5,6) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(5,6);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(5,7) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(5,7);
		hardOne = hardOne || UserData.GetLevelCompletedObjetiveCount(7,3) > 0;
		allHardsCompleted = allHardsCompleted && UserData.IsLevelCompleted(7,3);


		if (hardOne) 
		{
			GameAchievementManager.UnlockAchievement("Hard_one");	
		}

		if (allHardsCompleted) 
		{
			GameAchievementManager.UnlockAchievement("All_hards");	
		}
		
		// Unlock depends only on level 3 of world 3 being completed.
		if (UserData.IsLevelCompleted(3,3)) 
		{
			GameAchievementManager.UnlockAchievement("Unlock");	
		}

		if (allEventsCompleted) 
		{
			// The concatenation produces "SEASON_EVENT_1", which matches the table key.
			GameAchievementManager.UnlockAchievement("SEASON_EVENT_" + 1);	
		}

		
		
	}





	/// <summary>
	/// These report what the last UpdateAchievements call found; they stay false before any call
	/// and after ClearProgress.
	/// </summary>
	public static bool IsGameFinished
	{
		get {return GameFinished;}
	}
	
	public static bool AreAllLevelsVisited
	{
		get {return AllLevelsExplored;}
	}
	
	public static bool AreAllPuzlesCompleted
	{
		get {return AllPuzzlesCompleted;}
	}
	
	/// <summary>
	/// Resets only the in-memory flags; stored achievements stay in PlayerPrefs.
	/// </summary>
	public static void ClearProgress()
	{
		GameFinished = false;
		AllLevelsExplored = false;
		AllPuzzlesCompleted = false;
	}
	
	/// <summary>
	/// Filled by Start. While it is null, string lookups unlock nothing and report every
	/// achievement as locked.
	/// </summary>
	static Dictionary<string, Achievement> achievementList = null;
	
	/// <summary>
	/// The game keeps each unlocked achievement in PlayerPrefs under "Achievement " and its enum
	/// name, outside the save slots. Ids missing from the table (or before Start built it) are
	/// ignored and read as locked.
	/// </summary>
	public static bool IsAchievementUnlocked(string achievementID)
	{
		Achievement achievement;
		return achievementList != null && achievementList.TryGetValue(achievementID, out achievement) &&
			PlayerPrefs.GetInt("Achievement " + achievement, 0) == 1;
	}
	
	/// <summary>
	/// Unknown ids, and calls made before Start, are ignored without an error.
	/// </summary>
	public static void UnlockAchievement(string achievementID)
	{
		Achievement achievement;
		if (achievementList != null && achievementList.TryGetValue(achievementID, out achievement))
			UnlockAchievement(achievement);
	}
	
	/// <summary>
	/// Returns early when the flag is already 1, so repeated UpdateAchievements calls don't rewrite
	/// and save PlayerPrefs each time.
	/// </summary>
	private static void UnlockAchievement(Achievement achievement)
	{
		if (PlayerPrefs.GetInt("Achievement " + achievement, 0) == 1)
			return;
		PlayerPrefs.SetInt("Achievement " + achievement, 1);
		PlayerPrefs.Save();
	}	

	/// <summary>
	/// Walks the enum rather than the table, so it clears every achievement key even before Start
	/// has run.
	/// </summary>
	public static void ClearAchievements()
	{
		foreach (Achievement achievement in System.Enum.GetValues(typeof(Achievement)))
			PlayerPrefs.DeleteKey("Achievement " + achievement);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// PlayerPrefs is saved even when the id is unknown and nothing was deleted.
	/// </summary>
	public static void ClearAchievement(string ID)
	{
		Achievement achievement;
		if (achievementList != null && achievementList.TryGetValue(ID, out achievement))
			PlayerPrefs.DeleteKey("Achievement " + achievement);
		PlayerPrefs.Save();
	}
}
