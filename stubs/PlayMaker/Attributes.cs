// Stand-in for PlayMaker's editor attributes (not the real add-on): shape only. There is deliberately no
// TooltipAttribute here; UnityEngine.TooltipAttribute serves the actions.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Only four categories exist in this stub, while PlayMaker's enum has many more, so an action
	/// tagged with any other category will not compile.
	/// </summary>
	public enum ActionCategory
	{
		Logic,
		GameObject,
		Physics,
		StateMachine,
	}

	public enum UIHint
	{
		None,
		Variable,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) {
			Category = category;
		}

		public ActionCategoryAttribute(ActionCategory category) {
			Category = category.ToString();
		}

		public string Category { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) {
			Hint = hint;
		}

		public UIHint Hint { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type0) {
			Type0 = type0;
		}

		public Type Type0 { get; private set; }
	}
}
