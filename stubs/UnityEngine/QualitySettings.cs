// Stand-in for UnityEngine's QualitySettings (not the real engine): the six default level names and the
// current level (Good, index 3, by default); nothing is rendered.
namespace UnityEngine
{
	public sealed class QualitySettings
	{
		const int DefaultLevel = 3;

		static int level = DefaultLevel;

		public static string[] names {
			get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; }
		}

		public static int GetQualityLevel() { return level; }

		/// <summary>Sets the level, clamped to the names' range.</summary>
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) {
			int max = names.Length - 1;
			level = index < 0 ? 0 : (index > max ? max : index);
		}

		/// <summary>Stand-in-only: back to the default level.</summary>
		internal static void ResetState() { level = DefaultLevel; }
	}
}
