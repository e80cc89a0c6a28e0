// Stand-in for the engine's player loop (not the real engine): the host calls EngineLoop.Step once a frame and
// EngineLoop.Reset between runs. Also Time, coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static readonly Stopwatch clock = Stopwatch.StartNew();
		static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		public static float timeScale {
			get { return scale; }
			set { scale = Mathf.Max(0f, value); }
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> waitUntil;
		internal bool endOfFrame;
		internal bool finished;
		internal Coroutine() { }
	}

	public static class EngineLoop
	{
		class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal float repeat;
		}

		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();

		// Stand-in only: runs one frame of the given length.
		public static void Step(float deltaTime)
		{
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += deltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			Rewired.ReInput.BeginFrame();

			RunStarts();
			// FixedUpdate runs exactly once per Step, with Time.deltaTime at the frame's length;
			// Unity runs it zero or more times a frame at the fixed timestep, and Time.deltaTime
			// reads fixedDeltaTime inside it.
			Broadcast("FixedUpdate");
			PhysicsWorld.Step();
			MouseEvents.Step();
			RunStarts();
			Broadcast("Update");
			RunTimers();
			RunRoutines(false);
			Broadcast("LateUpdate");
			RunRoutines(true);

			Input.EndFrame();
			Rewired.ReInput.EndFrame();
		}

		// Stand-in only: empties the scene and resets time, input and the loaded level.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.sceneObjects.ToArray())
				if (go.transform.parent == null)
					Object.DestroyImmediate(go);
			GameObject.sceneObjects.Clear();
			routines.Clear();
			timers.Clear();
			Time.timeScale = 1f;
			Time.deltaTime = 0;
			Time.unscaledDeltaTime = 0;
			Time.time = 0;
			Time.unscaledTime = 0;
			Time.frameCount = 0;
			Application.ResetState();
			Input.ResetState();
			Rewired.ReInput.ResetState();
			PhysicsWorld.ResetState();
			MouseEvents.ResetState();
			Screen.ResetState();
			QualitySettings.ResetState();
			AudioSettings.ResetState();
		}

		static bool Runs(Component c)
		{
			return c is MonoBehaviour && !c.destroyed && c.awoken && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy;
		}

		static List<Component> Snapshot()
		{
			return GameObject.sceneObjects.ToArray().SelectMany(g => g.components.ToArray()).ToList();
		}

		static void RunStarts()
		{
			for (bool again = true; again;) {
				again = false;
				foreach (Component c in Snapshot())
					if (!c.started && Runs(c)) {
						c.started = true;
						again = true;
						Messages.Send(c, "Start", null);
					}
			}
		}

		// Reaches the behaviours that were running when the pass began and still run: one enabled during the pass
		// joins from the next frame.
		static void Broadcast(string message)
		{
			foreach (Component c in Snapshot().Where(c => c.started && Runs(c)).ToList())
				if (Runs(c))
					Messages.Send(c, message, null);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvokes(Component owner, string method)
		{
			timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray()) {
				if (!timers.Contains(t) || t.due > Time.time)
					continue;
				if (t.repeat > 0)
					t.due += t.repeat;
				else
					timers.Remove(t);
				if (t.owner.destroyed)
					continue;
				// A method name that cannot be found is skipped silently here, where Unity logs an
				// error for the failed Invoke.
				System.Reflection.MethodInfo m = Messages.Find(t.owner.GetType(), t.method);
				if (m != null)
					Messages.Call(t.owner, m, m.GetParameters().Length == 0 ? null : new object[] { null });
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = methodName };
			if (routine == null)
				return co;
			co.stack.Push(routine);
			routines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopRoutines(Component owner, string methodName)
		{
			foreach (Coroutine co in routines.ToArray())
				if (co.owner == (object)owner && (methodName == null || co.methodName == methodName))
					StopRoutine(co);
		}

		internal static void StopRoutine(Coroutine co)
		{
			if (co == null)
				return;
			co.finished = true;
			routines.Remove(co);
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray()) {
				if (co.finished || co.endOfFrame != endOfFrame)
					continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					StopRoutine(co);
					continue;
				}
				if (co.waitUntil != null && !co.waitUntil())
					continue;
				Advance(co);
			}
		}

		// Runs the coroutine up to its next yield and records what it waits for.
		static void Advance(Coroutine co)
		{
			co.waitUntil = null;
			co.endOfFrame = false;
			while (!co.finished) {
				IEnumerator top = co.stack.Peek();
				bool more;
				more = top.MoveNext();
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) {
						StopRoutine(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					co.stack.Push((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds) {
					float due = Time.time + ((WaitForSeconds)y).seconds;
					co.waitUntil = () => Time.time >= due;
				} else if (y is AsyncOperation) {
					AsyncOperation op = (AsyncOperation)y;
					co.waitUntil = () => op.isDone;
				} else if (y is Coroutine) {
					Coroutine inner = (Coroutine)y;
					co.waitUntil = () => inner.finished;
				} else if (y is WaitForEndOfFrame) {
					co.endOfFrame = true;
				} else {
					int frame = Time.frameCount;
					co.waitUntil = () => Time.frameCount > frame;
				}
				return;
			}
		}
	}
}
