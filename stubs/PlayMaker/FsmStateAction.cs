// Stand-in for PlayMaker's FsmStateAction (not the real add-on): the base of the actions in a state. The Fsm
// calls OnEnter when the state is entered, OnUpdate each frame until the action calls Finish(), and OnExit
// when the state is left. Reset() is called by whoever makes the action (PlayMaker's loader; here the host).
using System.Collections.Generic;
using System.Reflection;

namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; private set; }
		public FsmState State { get; private set; }

		public bool Finished { get; private set; }

		internal void Init(FsmState state) {
			State = state;
			Fsm = state.Fsm;
		}

		internal void Enter(FsmState state) {
			Init(state);
			Finished = false;
		}

		internal FsmStateAction CopyWith(Dictionary<NamedVariable, NamedVariable> variables) {
			FsmStateAction copy = (FsmStateAction)MemberwiseClone();
			copy.Fsm = null;
			copy.State = null;
			for (System.Type t = GetType(); t != typeof(FsmStateAction); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					NamedVariable v = f.GetValue(this) as NamedVariable, mapped;
					if (v != null && variables.TryGetValue(v, out mapped)) f.SetValue(copy, mapped);
				}
			}
			return copy;
		}

		/// <summary>Marks the action finished: it gets no more OnUpdate in this visit of its state.</summary>
		public void Finish() {
			Finished = true;
		}

		public virtual void Reset() {
		}

		public virtual void OnEnter() {
		}

		public virtual void OnUpdate() {
		}

		public virtual void OnExit() {
		}

		/// <summary>Editor check; null means no error.</summary>
		public virtual string ErrorCheck() {
			return null;
		}
	}
}
