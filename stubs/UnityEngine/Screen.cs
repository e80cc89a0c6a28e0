// Stand-in for UnityEngine's Screen and Resolution (not the real engine): a window of 1280x720 by default that
// SetResolution resizes; resolutions is a plain fixed list. Nothing is drawn.
namespace UnityEngine
{
	public struct Resolution
	{
		int w, h, rate;

		public int width { get { return w; } set { w = value; } }
		public int height { get { return h; } set { h = value; } }
		public int refreshRate { get { return rate; } set { rate = value; } }

		public override string ToString() { return w + " x " + h + " @ " + rate + "Hz"; }
	}

	public sealed class Screen
	{
		const int DefaultWidth = 1280, DefaultHeight = 720;

		static int w = DefaultWidth, h = DefaultHeight;
		static bool full;
		static bool cursor = true;

		static Resolution Make(int width, int height) {
			Resolution r = new Resolution();
			r.width = width;
			r.height = height;
			r.refreshRate = 60;
			return r;
		}

		public static int width { get { return w; } }
		public static int height { get { return h; } }

		/// <summary>The supported full-screen sizes: 800x600, 1024x768, 1280x720, 1920x1080 (a new array each call).</summary>
		public static Resolution[] resolutions {
			get { return new Resolution[] { Make(800, 600), Make(1024, 768), Make(1280, 720), Make(1920, 1080) }; }
		}

		/// <summary>Here always the current width and height (the stand-in has no separate desktop size).</summary>
		public static Resolution currentResolution { get { return Make(w, h); } }

		public static bool fullScreen { get { return full; } set { full = value; } }

		public static bool showCursor { get { return cursor; } set { cursor = value; } }

		/// <summary>Changes width, height and fullScreen at once (the host also sets the size with it).</summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			w = width;
			h = height;
			full = fullscreen;
		}

		/// <summary>Stand-in-only: back to 1280x720 windowed, cursor shown.</summary>
		internal static void ResetState() {
			w = DefaultWidth;
			h = DefaultHeight;
			full = false;
			cursor = true;
		}
	}
}
