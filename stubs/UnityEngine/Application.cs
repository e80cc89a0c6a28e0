// Stand-in for UnityEngine.Application and AsyncOperation (not the real engine): platform facts the host may set, the
// persistent data folder and level loading (no scene is built: scenes are not in the repository).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;

		// The host may point it elsewhere (tests use a fresh temporary folder).
		public static string persistentDataPath {
			get {
				if (dataPath == null)
					dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameData");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool isEditor { get; set; }
		public static string loadedLevelName { get; private set; } = "";
		public static bool isLoadingLevel { get; private set; }

		// Stand-in only: every level asked for, in order.
		public static System.Collections.Generic.List<string> loadHistory { get; } = new System.Collections.Generic.List<string>();

		public static void LoadLevel(string name)
		{
			foreach (GameObject go in GameObject.sceneObjects.ToArray())
				if (go && go.transform.parent == null && !go.keepOnLoad)
					Object.DestroyImmediate(go);
			loadedLevelName = name;
			loadHistory.Add(name);
			isLoadingLevel = false;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			isLoadingLevel = true;
			return new AsyncOperation(5, () => LoadLevel(name));
		}

		internal static void ResetState()
		{
			loadedLevelName = "";
			isLoadingLevel = false;
			loadHistory.Clear();
			platform = RuntimePlatform.WindowsPlayer;
			systemLanguage = SystemLanguage.English;
		}
	}

	// Completes over a few frames, then runs its work when next asked whether it is done. Its progress climbs to 1 over
	// those frames; as documented, it halts at 0.9 while allowSceneActivation is false.
	public class AsyncOperation : YieldInstruction
	{
		readonly int frames;
		readonly int startFrame;
		readonly Action work;
		bool done;

		internal AsyncOperation(int frames, Action work)
		{
			this.frames = frames;
			this.work = work;
			startFrame = Time.frameCount;
		}

		public bool allowSceneActivation { get; set; } = true;

		public float progress {
			get {
				return done ? 1f : Mathf.Min(allowSceneActivation ? 1f : 0.9f, (Time.frameCount - startFrame) / (float)frames);
			}
		}

		public bool isDone { get { Check(); return done; } }

		void Check()
		{
			if (done || !allowSceneActivation || Time.frameCount - startFrame < frames)
				return;
			done = true;
			if (work != null)
				work();
		}
	}
}
