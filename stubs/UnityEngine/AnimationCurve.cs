// Stand-in for UnityEngine's AnimationCurve and Keyframe (not the real engine): keys sorted by time, Hermite
// evaluation with the key tangents, clamped to the first and last values outside the key range.
using System;

namespace UnityEngine
{
	// Stand-in note: time, value, inTangent and outTangent are public fields here (properties in the engine);
	// callers read and write them the same way, and a JSON filler can set them directly.
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public AnimationCurve() { m_Keys = new Keyframe[0]; }

		// Returns a copy; setting stores a copy sorted by time.
		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set {
				Keyframe[] copy = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(copy, (a, b) => a.time.CompareTo(b.time));
				m_Keys = copy;
			}
		}

		public float Evaluate(float time) {
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 0;
			while (i < n - 2 && time >= m_Keys[i + 1].time) i++;
			Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			// An infinite tangent means a step: hold the left value.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float s = (time - k0.time) / dt;
			float s2 = s * s, s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}
}
