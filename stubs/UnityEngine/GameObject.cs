// Stand-in for UnityEngine.GameObject (not the real engine): the scene list, activation, components and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		// Every live GameObject, in creation order (stand-in only).
		internal static List<GameObject> sceneObjects = new List<GameObject>();

		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool activeSelfValue = true;
		Transform transformValue;
		string tagValue = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transformValue = (Transform)AddComponentQuietly(typeof(Transform));
			sceneObjects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }

		public string tag {
			get { return tagValue; }
			// Any non-empty tag is stored as given, and a null or empty one becomes "Untagged";
			// Unity accepts only tags defined in the project's tag list and rejects others with an
			// error.
			set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public bool CompareTag(string tag) { return tagValue == tag; }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy {
			get {
				if (destroyed || !activeSelfValue)
					return false;
				Transform parent = transformValue.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			ChangeActivation(() => activeSelfValue = value);
		}

		public void SetActiveRecursively(bool value)
		{
			ChangeActivation(() => { foreach (GameObject go in Tree()) go.activeSelfValue = value; });
		}

		internal void SetActiveSelfQuietly(bool value) { activeSelfValue = value; }

		// Runs a change and sends OnEnable / OnDisable to every object of the tree whose activeInHierarchy changed.
		internal void ChangeActivation(Action change)
		{
			List<GameObject> tree = Tree();
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++) {
				bool now = tree[i].activeInHierarchy;
				if (now == before[i])
					continue;
				foreach (Component c in tree[i].components.ToArray()) {
					if (tree[i].activeInHierarchy != now)
						break;
					if (now) c.OnObjectActivated(); else c.OnObjectDeactivated();
				}
			}
		}

		// Awake and OnEnable for everything of the tree that is active (after a copy or a quiet build).
		internal void ActivateTree()
		{
			foreach (GameObject go in Tree())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						c.OnObjectActivated();
		}

		internal List<GameObject> Tree()
		{
			List<GameObject> list = new List<GameObject>();
			CollectTree(list);
			return list;
		}

		void CollectTree(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform child in transformValue.Children)
				child.gameObject.CollectTree(list);
		}

		internal void DestroyTree()
		{
			List<GameObject> tree = Tree();
			foreach (GameObject go in tree)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						c.OnObjectDeactivated();
			for (int i = tree.Count - 1; i >= 0; i--) {
				GameObject go = tree[i];
				foreach (Component c in go.components.ToArray())
					c.DestroyComponent();
				go.destroyed = true;
				sceneObjects.Remove(go);
			}
			transformValue.DetachQuietly();
		}

		internal Component AddComponentQuietly(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectValue = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(transformValue is RectTransform))
				return ReplaceTransform();
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			Component c = AddComponentQuietly(type);
			if (activeInHierarchy)
				c.OnObjectActivated();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// As in the engine, adding a RectTransform (a UI object) replaces the Transform, keeping its pose,
		// parent and children.
		Component ReplaceTransform()
		{
			Transform old = transformValue;
			RectTransform rt = (RectTransform)AddComponentQuietly(typeof(RectTransform));
			rt.localPosition = old.localPosition;
			rt.localRotation = old.localRotation;
			rt.localScale = old.localScale;
			if (old.parent != null)
				rt.AttachQuietly(old.parent);
			old.DetachQuietly();
			foreach (Transform child in old.Children) {
				child.DetachQuietly();
				child.AttachQuietly(rt);
			}
			components.Remove(rt);
			components[components.IndexOf(old)] = rt;
			transformValue = rt;
			return rt;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type)
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Messages.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The options argument is ignored: each object of the tree, this one included, is sent
		/// DontRequireReceiver, so no error is logged when nothing receives the message, whereas
		/// Unity honours RequireReceiver here.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			foreach (GameObject go in Tree())
				go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in sceneObjects)
				if (go.activeInHierarchy && go.transform.parent == null) {
					if (go.name == name)
						return go;
					int slash = name.IndexOf('/');
					if (slash > 0 && go.name == name.Substring(0, slash)) {
						Transform t = go.transform.Find(name.Substring(slash + 1));
						if (t != null) return t.gameObject;
					}
				}
			foreach (GameObject go in sceneObjects)
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub (and so null from
		/// FindGameObjectWithTag and FindWithTag), unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return sceneObjects.Where(g => g.activeInHierarchy && g.tagValue == tag).ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}
}
