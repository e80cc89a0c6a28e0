// Stand-in for UnityEngine.Random (not the real engine): Range (float max inclusive, int max exclusive), value,
// unit sphere points and random rotations, from one private System.Random.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random generator = new System.Random();

		// 0 and 1 both included.
		public static float value { get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min included, max excluded; min is returned when they are equal, and they are swapped when max < min.
		public static int Range(int min, int max) {
			if (max < min) {
				int t = min;
				min = max;
				max = t;
			}
			if (min == max) return min;
			return (int)((long)min + (long)(generator.NextDouble() * ((long)max - min)));
		}

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f) return p;
				}
			}
		}

		public static Vector3 onUnitSphere {
			get {
				while (true) {
					Vector3 p = insideUnitSphere;
					float sqr = p.sqrMagnitude;
					if (sqr > 1E-06f) return p / MathF.Sqrt(sqr);
				}
			}
		}

		// A uniformly distributed rotation.
		public static Quaternion rotation {
			get {
				float u1 = (float)generator.NextDouble(), u2 = (float)generator.NextDouble(), u3 = (float)generator.NextDouble();
				float s1 = MathF.Sqrt(1f - u1), s2 = MathF.Sqrt(u1);
				float a = 2f * Mathf.PI * u2, b = 2f * Mathf.PI * u3;
				return new Quaternion(s1 * MathF.Sin(a), s1 * MathF.Cos(a), s2 * MathF.Sin(b), s2 * MathF.Cos(b));
			}
		}
	}
}
