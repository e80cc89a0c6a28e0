// Stand-in for UnityEngine's legacy GUIElement, GUITexture and GUIText (not the real engine): nothing is drawn;
// the screen rect and HitTest follow the documented GUIElement rules. transform.position x,y is the viewport
// position (0..1) and transform.localScale x,y scales with the screen size; screen coordinates are pixels with
// y up from the bottom, as in Unity.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		/// <summary>True when the screen point lies inside GetScreenRect() and the element is enabled and active.</summary>
		public bool HitTest(Vector3 screenPosition) {
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Rect r = GetScreenRect();
			return screenPosition.x >= r.x && screenPosition.x < r.x + r.width
				&& screenPosition.y >= r.y && screenPosition.y < r.y + r.height;
		}

		/// <summary>The element's rectangle on screen, in pixels (x, y is the lower left corner).</summary>
		public virtual Rect GetScreenRect() { return new Rect(0f, 0f, 0f, 0f); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset = new Rect(0f, 0f, 0f, 0f);

		/// <summary>Rect(pos.x*W + inset.x - scale.x*W/2, pos.y*H + inset.y - scale.y*H/2, inset.width + scale.x*W, inset.height + scale.y*H).</summary>
		public override Rect GetScreenRect() {
			float w = Screen.width, h = Screen.height;
			Vector3 pos = transform.position;
			Vector3 scale = transform.localScale;
			return new Rect(pos.x * w + pixelInset.x - scale.x * w * 0.5f,
				pos.y * h + pixelInset.y - scale.y * h * 0.5f,
				pixelInset.width + scale.x * w,
				pixelInset.height + scale.y * h);
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		Material mat;

		/// <summary>As in the engine, never null: with none set, a plain material is made on first read (the font's material).</summary>
		public Material material {
			get {
				if (mat == null) mat = new Material();
				return mat;
			}
			set { mat = value; }
		}

		public Font font;
		/// <summary>0 means the font's default size, taken here as 16 pixels.</summary>
		public int fontSize;
		public Vector2 pixelOffset = new Vector2(0f, 0f);

		/// <summary>
		/// An approximate text box: fontSize*0.5 pixels per character of the longest line, fontSize per line,
		/// with its upper left corner at (pos.x*W + pixelOffset.x, pos.y*H + pixelOffset.y).
		/// </summary>
		public override Rect GetScreenRect() {
			float size = fontSize > 0 ? fontSize : 16;
			int longest = 0, lines = 1;
			string s = text ?? "";
			int current = 0;
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\n') { lines++; current = 0; }
				else if (++current > longest) longest = current;
			}
			float width = longest * size * 0.5f, height = lines * size;
			Vector3 pos = transform.position;
			float left = pos.x * Screen.width + pixelOffset.x;
			float top = pos.y * Screen.height + pixelOffset.y;
			return new Rect(left, top - height, width, height);
		}
	}
}
