// The start: does the engine's part for the game's first scene and no more, then runs frames until the game asks
// for the next level.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main()
	{
		GameObject boot = new GameObject("GameSetup");
		boot.SetActive(false);
		GameSetup setup = boot.AddComponent<GameSetup>();
		setup.NextScene = LevelManager.MAINMENULEVEL;
		boot.AddComponent<LoadUserData>();
		boot.AddComponent<GameAchievementManager>();
		boot.SetActive(true);

		for (int frame = 0; frame < 600 && Application.loadedLevelName == ""; frame++)
			EngineLoop.Step(1f / 60f);

		Console.WriteLine("Loaded level: " + Application.loadedLevelName);
		foreach (string file in Directory.GetFiles(Application.persistentDataPath, "savedata_*.dat"))
			Console.WriteLine("Save file: " + file);
		return Application.loadedLevelName == "" ? 1 : 0;
	}
}
