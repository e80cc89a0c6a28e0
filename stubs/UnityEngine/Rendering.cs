// Stand-in for UnityEngine's renderers, materials, meshes, textures, lights, particles, audio and animation
// (not the real engine): they only hold what is set on them, so that a test can read it; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	/// <summary>
	/// Width, height and depth are ignored and not stored here, whereas Unity's RenderTexture keeps
	/// them as its size and depth-buffer bits.
	/// </summary>
	public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { } }

	public class MovieTexture : Texture
	{
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class Sprite : Object { }
	public class Font : Object { }
	public class AnimationClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.properties)
				properties[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		T Get<T>(string key, T fallback) { object v; return properties.TryGetValue(key, out v) ? (T)v : fallback; }

		public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_Offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { properties[propertyName + "_Scale"] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_Scale", new Vector2(1, 1)); }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		// The stand-in's bounds: set by the host, else those of the vertices.
		Bounds? boundsValue;
		public Bounds bounds {
			get {
				if (boundsValue.HasValue || vertices.Length == 0)
					return boundsValue ?? new Bounds(Vector3.zero, Vector3.one);
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices)
					b.Encapsulate(v);
				return b;
			}
			set { boundsValue = value; }
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Renderer : Component
	{
		Material[] materialsValue = new Material[0];
		public bool enabled { get; set; } = true;

		public Material sharedMaterial {
			get { return materialsValue.Length > 0 ? materialsValue[0] : null; }
			set { materialsValue = new[] { value }; }
		}

		public Material[] sharedMaterials {
			get { return (Material[])materialsValue.Clone(); }
			set { materialsValue = (Material[])value.Clone(); }
		}

		// As in the engine, reading the instance material makes it this renderer's own copy.
		public Material material {
			get {
				if (materialsValue.Length == 0)
					materialsValue = new[] { new Material() };
				if (materialsValue[0] != null && !ownCopies.Contains(materialsValue[0])) {
					// The copy keeps the source's name here, whereas Unity gives a renderer's
					// instance material the suffix " (Instance)".
					materialsValue[0] = new Material(materialsValue[0]);
					ownCopies.Add(materialsValue[0]);
				}
				return materialsValue[0];
			}
			set { materialsValue = new[] { value }; ownCopies.Add(value); }
		}

		public Material[] materials {
			get {
				for (int i = 0; i < materialsValue.Length; i++)
					if (materialsValue[i] != null && !ownCopies.Contains(materialsValue[i])) {
						materialsValue[i] = new Material(materialsValue[i]);
						ownCopies.Add(materialsValue[i]);
					}
				return (Material[])materialsValue.Clone();
			}
			set { materialsValue = (Material[])value.Clone(); ownCopies.UnionWith(value); }
		}

		readonly HashSet<Material> ownCopies = new HashSet<Material>();
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		// Stand-in only: what was set, for a test to read.
		public Vector3[] positions = new Vector3[2];

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class LensFlare : Behaviour
	{
	}

	public class Canvas : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		// Stand-in only: how often Clear was called.
		public int clearCount { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { clearCount++; }
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public float dopplerLevel { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		// Stand-in only: how many times Play was called.
		public int playCount { get; private set; }

		public void Play() { isPlaying = true; playCount++; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		// Stand-in only: the last clip name played ("" for the default clip).
		public string lastPlayed { get; private set; }

		public bool Play() { return Play(""); }
		/// <summary>
		/// The mode is ignored here, so StopAll stops nothing; in Unity it decides which other
		/// playing clips are stopped.
		/// </summary>
		public bool Play(PlayMode mode) { return Play(""); }
		/// <summary>
		/// Always returns true and never checks that a clip exists, unlike Unity, whose
		/// Animation.Play returns false when the animation can't be played.
		/// </summary>
		public bool Play(string animation) { isPlaying = true; lastPlayed = animation; return true; }
		public void Stop() { isPlaying = false; }
	}
}
