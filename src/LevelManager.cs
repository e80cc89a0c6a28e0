using UnityEngine;

/// <summary>
/// Global handler to help in scene loading
/// </summary>
public static class LevelManager
{
	//normal preloader scene
	public const string LOADINGLEVEL = "LoadingScene";
	public const string MAINMENULEVEL = "MainMenu2";
	public const string MAPLEVEL = "Map";
	public const string CHALLENTEMAPLEVEL = "MapChallenges";

	public static string NextLevel = MAINMENULEVEL;
	
	//Uses a loading intermediate scene to load.
	//each scene must be added to buildsettings to load it with this function
	public static void LoadLevel(string Next)
	{
		// Frees unused assets before the switch to the loading scene.
		Resources.UnloadUnusedAssets();

		NextLevel = Next;
		// Every level except the main menu, the map included, becomes this save slot's continue
		// target.
		SetNextLevel(Next);
		GameAchievementManager.UpdateAchievements();
		Application.LoadLevel(LOADINGLEVEL);
	}
	
	public static void LoadMainMenu()
	{
		LoadLevel(MAINMENULEVEL);
	}
	
	public static void LoadMap()
	{
		LoadLevel(MAPLEVEL);
	}

	public static void LoadChallengeMap()
	{
		LoadLevel(CHALLENTEMAPLEVEL);
	}
	
	public static void ContinueGame()
	{
		string last = GetLastPlayedStage();

		if(last != null)
		{
			LevelManager.LoadLevel(last);
		}
	}

	public static void SetNextLevel(string nextLevel)
	{
		if(nextLevel != MAINMENULEVEL)
		{
			PlayerPrefs.SetString("LASTLEVEL_" + SELSAVIAGameProperties.UserSlot, nextLevel);
			PlayerPrefs.Save();
		}
	}
	
	public static string GetLastPlayedStage()
	{
		// The null default means a slot that never stored a level returns null, and ContinueGame
		// then does nothing.
		string lastLevel = PlayerPrefs.GetString("LASTLEVEL_" + SELSAVIAGameProperties.UserSlot, null);
		
		return lastLevel;
	}
}
