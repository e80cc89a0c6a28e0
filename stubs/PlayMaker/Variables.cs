// Stand-in for PlayMaker's variable types (not the real add-on): named, typed values; FsmVariables finds them
// by name (null when absent). Values convert implicitly from the plain type, as in PlayMaker.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class NamedVariable
	{
		protected NamedVariable() {
			Name = "";
		}

		protected NamedVariable(string name) {
			Name = name ?? "";
		}

		public string Name { get; set; }

		internal NamedVariable Copy() { return (NamedVariable)MemberwiseClone(); }
	}

	public class FsmInt : NamedVariable
	{
		public FsmInt() { }
		public FsmInt(string name) : base(name) { }

		public int Value { get; set; }

		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }

		public override string ToString() { return Value.ToString(); }
	}

	/// <summary>
	/// Unlike PlayMaker's FsmFloat, this stub has no implicit conversion from float and no name
	/// constructor, so a plain float cannot be assigned to it.
	/// </summary>
	public class FsmFloat : NamedVariable
	{
		public FsmFloat() { }

		public float Value { get; set; }

		public override string ToString() { return Value.ToString(); }
	}

	public class FsmBool : NamedVariable
	{
		public FsmBool() { }
		public FsmBool(string name) : base(name) { }

		public bool Value { get; set; }

		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }

		public override string ToString() { return Value.ToString(); }
	}

	public class FsmString : NamedVariable
	{
		string v = "";

		public FsmString() { }

		public string Value { get { return v; } set { v = value ?? ""; } }

		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }

		public override string ToString() { return Value; }
	}

	public class FsmGameObject : NamedVariable
	{
		public FsmGameObject() { }

		public GameObject Value { get; set; }

		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject,
	}

	/// <summary>"This FSM's owner" (the default) or a given GameObject.</summary>
	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption = OwnerDefaultOption.UseOwner;
		public FsmGameObject GameObject = new FsmGameObject();
	}

	public class FsmEvent
	{
		public FsmEvent(string name) {
			Name = name;
		}

		public string Name { get; private set; }

		public override string ToString() { return Name; }
	}

	public class FsmVariables
	{
		readonly List<NamedVariable> all = new List<NamedVariable>();

		/// <summary>Stand-in-only: adds a variable (a variable with the same name and type is replaced).</summary>
		public void AddVariable(NamedVariable variable) {
			for (int i = 0; i < all.Count; i++) {
				if (all[i].Name == variable.Name && all[i].GetType() == variable.GetType()) {
					all[i] = variable;
					return;
				}
			}
			all.Add(variable);
		}

		public NamedVariable[] GetAllNamedVariables() { return all.ToArray(); }

		T Find<T>(string name) where T : NamedVariable {
			foreach (NamedVariable v in all) {
				T t = v as T;
				if (t != null && v.Name == name) return t;
			}
			return null;
		}

		/// <summary>
		/// Only int and bool lookups exist in this stub, while PlayMaker's FsmVariables also looks
		/// up floats, strings, GameObjects and other types.
		/// </summary>
		public FsmInt GetFsmInt(string name) { return Find<FsmInt>(name); }
		public FsmBool GetFsmBool(string name) { return Find<FsmBool>(name); }
	}
}
