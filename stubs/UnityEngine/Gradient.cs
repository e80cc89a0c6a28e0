// Stand-in for UnityEngine's Gradient, GradientColorKey and GradientAlphaKey (not the real engine): colour and alpha
// keys blended linearly, clamped to the end keys outside their range.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		GradientColorKey[] m_ColorKeys;
		GradientAlphaKey[] m_AlphaKeys;

		// A new gradient is opaque white from 0 to 1.
		public Gradient() {
			m_ColorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
			m_AlphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
		}

		public GradientColorKey[] colorKeys {
			get { return (GradientColorKey[])m_ColorKeys.Clone(); }
			set {
				GradientColorKey[] copy = value == null ? new GradientColorKey[0] : (GradientColorKey[])value.Clone();
				Array.Sort(copy, (a, b) => a.time.CompareTo(b.time));
				m_ColorKeys = copy;
			}
		}

		public Color Evaluate(float time) {
			Color c = Color.white;
			int n = m_ColorKeys.Length;
			if (n > 0) {
				if (time <= m_ColorKeys[0].time) c = m_ColorKeys[0].color;
				else if (time >= m_ColorKeys[n - 1].time) c = m_ColorKeys[n - 1].color;
				else {
					int i = 0;
					while (i < n - 2 && time >= m_ColorKeys[i + 1].time) i++;
					GradientColorKey k0 = m_ColorKeys[i], k1 = m_ColorKeys[i + 1];
					float dt = k1.time - k0.time;
					c = dt > 0f ? Color.Lerp(k0.color, k1.color, (time - k0.time) / dt) : k1.color;
				}
			}
			float alpha = 1f;
			int m = m_AlphaKeys.Length;
			if (m > 0) {
				if (time <= m_AlphaKeys[0].time) alpha = m_AlphaKeys[0].alpha;
				else if (time >= m_AlphaKeys[m - 1].time) alpha = m_AlphaKeys[m - 1].alpha;
				else {
					int i = 0;
					while (i < m - 2 && time >= m_AlphaKeys[i + 1].time) i++;
					GradientAlphaKey k0 = m_AlphaKeys[i], k1 = m_AlphaKeys[i + 1];
					float dt = k1.time - k0.time;
					alpha = dt > 0f ? Mathf.Lerp(k0.alpha, k1.alpha, (time - k0.time) / dt) : k1.alpha;
				}
			}
			c.a = alpha;
			return c;
		}
	}
}
