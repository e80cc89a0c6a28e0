using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test class: an empty scene, fresh time and input, and a fresh save folder.
public abstract class GameTest : IDisposable
{
	protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		EngineLoop.Reset();
		Directory.CreateDirectory(dataFolder);
		Application.persistentDataPath = dataFolder;
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Directory.Delete(dataFolder, true);
	}

	// Runs frames of 1/30 s.
	protected static void Frames(int count, float deltaTime = 1f / 30f)
	{
		for (int i = 0; i < count; i++)
			EngineLoop.Step(deltaTime);
	}

	// An inactive object with the components added, so that fields can be set before Awake, as a scene holds them.
	protected static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}
}
