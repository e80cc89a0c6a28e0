// Stand-in for PlayMaker's Fsm and FsmState (not the real add-on): named states, each with its actions and its
// event transitions, global transitions, typed variables. Documented behaviour that is kept:
// entering a state calls each action's OnEnter in order (an action that calls Finish() is finished); each
// frame OnUpdate runs on every unfinished action; when every action of the state has finished, the FSM sends
// itself the event "FINISHED"; Event follows the active state's transition for that event (or a global one),
// calling OnExit on the state's actions, then entering the target. An event with no transition does nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmState
	{
		readonly Fsm fsm;
		readonly List<FsmStateAction> actions = new List<FsmStateAction>();
		internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

		internal FsmState(Fsm fsm, string name) {
			this.fsm = fsm;
			Name = name;
		}

		public string Name { get; private set; }
		public Fsm Fsm { get { return fsm; } }

		/// <summary>Stand-in-only: appends an action (its Fsm and State are set).</summary>
		public void AddAction(FsmStateAction action) {
			action.Init(this);
			actions.Add(action);
		}

		internal List<FsmStateAction> ActionList { get { return actions; } }
	}

	public class Fsm
	{
		/// <summary>Transitions followed within one frame or one event before the FSM gives up (as in PlayMaker's loop guard).</summary>
		const int MaxLoop = 1000;

		readonly List<FsmState> states = new List<FsmState>();
		readonly Dictionary<string, string> globalTransitions = new Dictionary<string, string>();
		FsmVariables variables = new FsmVariables();
		int depth;

		public string Name = "FSM";

		/// <summary>The PlayMakerFSM that holds this machine.</summary>
		public MonoBehaviour Owner { get; internal set; }

		public GameObject GameObject { get { return Owner == null ? null : Owner.gameObject; } }

		public FsmVariables Variables { get { return variables; } set { variables = value ?? new FsmVariables(); } }

		public FsmState ActiveState { get; private set; }

		public string ActiveStateName { get { return ActiveState == null ? null : ActiveState.Name; } }

		/// <summary>Stand-in-only: the state entered at Start (the first state added when null).</summary>
		public string StartState;

		public bool Started { get; private set; }

		public FsmState GetState(string stateName) {
			foreach (FsmState s in states) {
				if (s.Name == stateName) return s;
			}
			return null;
		}

		/// <summary>Stand-in-only: adds a state with its actions, made as PlayMaker's loader makes them (construct, Reset(), set fields).</summary>
		public FsmState AddState(string stateName, params FsmStateAction[] actions) {
			FsmState state = new FsmState(this, stateName);
			states.Add(state);
			if (actions != null) {
				foreach (FsmStateAction a in actions) state.AddAction(a);
			}
			return state;
		}

		/// <summary>Stand-in-only: in state <paramref name="fromState"/>, the event leads to <paramref name="toState"/>.</summary>
		public void AddTransition(string fromState, string eventName, string toState) {
			FsmState from = GetState(fromState);
			if (from == null) throw new ArgumentException("No state named " + fromState);
			from.transitions[eventName] = toState;
		}

		/// <summary>Stand-in-only: the event leads to <paramref name="toState"/> from any state.</summary>
		public void AddGlobalTransition(string eventName, string toState) {
			globalTransitions[eventName] = toState;
		}

		/// <summary>Stand-in-only: adds a variable to Variables and returns it.</summary>
		public T AddVariable<T>(T variable) where T : NamedVariable {
			variables.AddVariable(variable);
			return variable;
		}

		/// <summary>Enters the start state, once. PlayMakerFSM.Start calls it; the host may call it earlier.</summary>
		public void Start() {
			if (Started) return;
			Started = true;
			string first = StartState ?? (states.Count > 0 ? states[0].Name : null);
			if (first != null) SetState(first);
		}

		/// <summary>Stand-in-only: leaves the active state (OnExit) and enters the named one.</summary>
		public void SetState(string stateName) {
			FsmState target = GetState(stateName);
			if (target == null) throw new ArgumentException("No state named " + stateName);
			Started = true;
			if (++depth > MaxLoop) {
				depth = 0;
				throw new InvalidOperationException("FSM loop: more than " + MaxLoop + " transitions at once");
			}
			try {
				if (ActiveState != null) {
					foreach (FsmStateAction a in ActiveState.ActionList) a.OnExit();
				}
				ActiveState = target;
				foreach (FsmStateAction a in target.ActionList) a.Enter(target);
				foreach (FsmStateAction a in target.ActionList) {
					a.OnEnter();
					if (ActiveState != target) return;
				}
				CheckFinished(target);
			} finally {
				depth--;
			}
		}

		/// <summary>One frame: OnUpdate on every unfinished action of the active state.</summary>
		internal void Update() {
			FsmState state = ActiveState;
			if (state == null) return;
			bool updated = false;
			foreach (FsmStateAction a in state.ActionList.ToArray()) {
				if (a.Finished) continue;
				updated = true;
				a.OnUpdate();
				if (ActiveState != state) return;
			}
			if (updated) CheckFinished(state);
		}

		void CheckFinished(FsmState state) {
			if (ActiveState != state) return;
			foreach (FsmStateAction a in state.ActionList) {
				if (!a.Finished) return;
			}
			Event("FINISHED");
		}

		/// <summary>Follows the active state's transition for the event, else a global one; otherwise nothing happens.</summary>
		public void Event(string eventName) {
			if (eventName == null) return;
			string target;
			if (ActiveState != null && ActiveState.transitions.TryGetValue(eventName, out target)) {
				SetState(target);
			} else if (globalTransitions.TryGetValue(eventName, out target)) {
				SetState(target);
			}
		}

		public void Event(FsmEvent fsmEvent) {
			if (fsmEvent != null) Event(fsmEvent.Name);
		}

		/// <summary>
		/// A copy of the machine for another owner (Instantiate copies a PlayMakerFSM with the machine shared; the
		/// copy's first use makes its own): states, transitions and variables, and member-wise copies of the actions
		/// whose variable fields point at the copy's variables. The copy is not started.
		/// </summary>
		internal Fsm CopyFor(MonoBehaviour owner) {
			Fsm copy = new Fsm();
			copy.Name = Name;
			copy.StartState = StartState;
			copy.Owner = owner;
			Dictionary<NamedVariable, NamedVariable> map = new Dictionary<NamedVariable, NamedVariable>();
			foreach (NamedVariable v in variables.GetAllNamedVariables()) {
				NamedVariable nv = v.Copy();
				map[v] = nv;
				copy.variables.AddVariable(nv);
			}
			foreach (FsmState s in states) {
				FsmState ns = copy.AddState(s.Name);
				foreach (KeyValuePair<string, string> t in s.transitions) ns.transitions[t.Key] = t.Value;
				foreach (FsmStateAction a in s.ActionList) ns.AddAction(a.CopyWith(map));
			}
			foreach (KeyValuePair<string, string> t in globalTransitions) copy.globalTransitions[t.Key] = t.Value;
			return copy;
		}

		/// <summary>The owner's GameObject, or the one the FsmOwnerDefault names; null for a null argument.</summary>
		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault) {
			if (ownerDefault == null) return null;
			if (ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner) return GameObject;
			return ownerDefault.GameObject == null ? null : ownerDefault.GameObject.Value;
		}
	}
}
