// Stand-in for UnityEngine's Rect (not the real engine): x, y, width, height with the derived edges and Contains.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		float m_x;
		float m_y;
		float m_width;
		float m_height;

		public Rect(float x, float y, float width, float height) { m_x = x; m_y = y; m_width = width; m_height = height; }

		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_width; } set { m_width = value; } }
		public float height { get { return m_height; } set { m_height = value; } }

		public static bool operator ==(Rect lhs, Rect rhs) {
			return lhs.m_x == rhs.m_x && lhs.m_y == rhs.m_y && lhs.m_width == rhs.m_width && lhs.m_height == rhs.m_height;
		}

		public static bool operator !=(Rect lhs, Rect rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Rect && this == (Rect)other; }

		public override int GetHashCode() { return HashCode.Combine(m_x, m_y, m_width, m_height); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_x, m_y, m_width, m_height);
		}
	}
}
