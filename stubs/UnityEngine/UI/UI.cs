// Stand-in for uGUI's UnityEngine.UI components (not the real product): they hold what is set on them; nothing
// is drawn. Scrollbar.value is clamped to 0..1 as the engine documents.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		string t = "";

		public virtual string text { get { return t; } set { t = value; } }
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class RawImage : MaskableGraphic
	{
	}

	public class Selectable : UIBehaviour
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; }
	}

	public class Scrollbar : Selectable
	{
		float v;

		public float value {
			get { return v; }
			set { v = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}
	}
}
