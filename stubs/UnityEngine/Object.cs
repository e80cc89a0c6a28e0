// Stand-in for UnityEngine.Object (not the real engine): names, null semantics after Destroy, Instantiate and the Find calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId = 1;
		readonly int instanceId = nextInstanceId++;
		string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Objects go at once: callers see them as null from the call on.
		public static void Destroy(Object obj) { DestroyImmediate(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			// Passing a Transform does nothing and reports nothing here; Unity also refuses to
			// destroy a Transform, but it logs an error.
			if (obj is Transform)
				return;
			if (obj is GameObject)
				((GameObject)obj).DestroyTree();
			else if (obj is Component)
				((Component)obj).DestroyComponent();
			else
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.sceneObjects.ToArray()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsAssignableFrom(typeof(GameObject)))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed)
						found.Add(c);
			}
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				typed.SetValue(found[i], i);
			return (Object[])typed;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}

		public static Object[] FindSceneObjectsOfType(Type type)
		{
			return FindObjectsOfType(type);
		}
	}

	// Copies a GameObject tree, or a plain asset, the way Instantiate does: serialized fields are copied,
	// references into the copied tree point at the copies.
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject || original is Component) {
				GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				GameObject copy = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.position = position ?? source.transform.position;
				copy.transform.rotation = rotation ?? source.transform.rotation;
				copy.transform.localScale = source.transform.localScale;
				copy.ActivateTree();
				return map[original];
			}
			// A null original ends here in a NullReferenceException from GetType, whereas Unity
			// throws an ArgumentException for it.
			Object plain = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, plain, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
			plain.name = original.name + "(Clone)";
			return plain;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.SetActiveSelfQuietly(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
				copy.transform.AttachQuietly(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component cc = copy.AddComponentQuietly(c.GetType());
				if (c is Behaviour)
					((Behaviour)cc).SetEnabledQuietly(((Behaviour)c).enabled);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.Children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized)
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				if (IsSerialized(f) || from.GetType().Assembly == typeof(Object).Assembly)
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			if (value is Object) {
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsArray) {
				Array a = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)value)
					list.Add(CopyValue(o, map));
				return list;
			}
			if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)) {
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in Fields(t))
					if (!f.IsStatic)
						f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			// Any other reference, such as a Dictionary or an instance of a class without
			// [Serializable], is shared with the original; Unity does not serialize such values,
			// so its copy does not receive the original's reference.
			return value;
		}
	}
}
