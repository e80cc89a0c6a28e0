// Stand-in for UnityEngine.Debug and Gizmos (not the real engine): logs go to standard error, gizmos are not drawn.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		// Stand-in only: set to true to print the log.
		public static bool echo = false;

		public static void Log(object message) { if (echo) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
