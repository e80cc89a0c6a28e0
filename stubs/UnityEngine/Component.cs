// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (not the real engine): the life cycle, messages by name,
// coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;
		internal bool awoken;
		internal bool started;
		internal bool enableSent;

		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }

		public override string name {
			get { return gameObjectValue != null ? gameObjectValue.name : base.name; }
			set { if (gameObjectValue != null) gameObjectValue.name = value; else base.name = value; }
		}

		public string tag {
			get { return gameObjectValue.tag; }
			set { gameObjectValue.tag = value; }
		}

		public bool CompareTag(string tag) { return gameObjectValue.CompareTag(tag); }

		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObjectValue.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal virtual bool IsEnabled { get { return true; } }

		// The object became active in the hierarchy: Awake once, then OnEnable when enabled.
		internal void OnObjectActivated()
		{
			if (destroyed)
				return;
			if (!awoken) {
				awoken = true;
				Messages.Send(this, "Awake", null);
			}
			if (IsEnabled && !enableSent && gameObjectValue.activeInHierarchy) {
				enableSent = true;
				Messages.Send(this, "OnEnable", null);
			}
		}

		internal void OnObjectDeactivated()
		{
			if (enableSent) {
				enableSent = false;
				Messages.Send(this, "OnDisable", null);
			}
			EngineLoop.StopRoutines(this, null);
		}

		internal void DestroyComponent()
		{
			if (destroyed)
				return;
			OnObjectDeactivated();
			if (awoken)
				Messages.Send(this, "OnDestroy", null);
			destroyed = true;
			EngineLoop.CancelInvokes(this, null);
			gameObjectValue.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (!awoken || destroyed || !gameObject.activeInHierarchy)
					return;
				if (value)
					OnObjectActivated();
				else if (enableSent) {
					enableSent = false;
					Messages.Send(this, "OnDisable", null);
				}
			}
		}

		internal void SetEnabledQuietly(bool value) { enabledValue = value; }

		internal override bool IsEnabled { get { return enabledValue; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		/// <summary>
		/// A name with no matching method throws MissingMethodException here, while Unity logs a
		/// "couldn't be started" error and does not throw.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null)
				throw new MissingMethodException(GetType().Name, methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			IEnumerator routine = (IEnumerator)Messages.Call(this, m, args);
			return EngineLoop.StartRoutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { EngineLoop.StopRoutines(this, methodName); }

		public void StopAllCoroutines() { EngineLoop.StopRoutines(this, null); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1); }
	}

	// Finds and calls the engine's messages by name: any access, declared on the class or a base class.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (cache.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
			cache[(type, name)] = found;
			return found;
		}

		/// <summary>
		/// An exception thrown inside a message is rethrown with its original stack and ends the
		/// caller, such as the rest of EngineLoop.Step; Unity logs such exceptions and goes on with
		/// the other scripts.
		/// </summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// Calls the message on one component; a method that returns IEnumerator runs as a coroutine.
		internal static bool Send(Component target, string name, object value)
		{
			if (!(target is MonoBehaviour))
				return false;
			MethodInfo m = Find(target.GetType(), name);
			if (m == null)
				return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			object result = Call(target, m, args);
			if (result is IEnumerator)
				EngineLoop.StartRoutine((MonoBehaviour)target, (IEnumerator)result, null);
			return true;
		}
	}
}
