/*
 * PlayMaker physics action that puts the target game object's rigidbody to sleep on entry and
 * finishes. A missing object or rigidbody ends it with no effect.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Put a Game Object's Rigid Body to sleep.
	/// </summary>
	[ActionCategory(ActionCategory.Physics)]
	[Tooltip("Forces a Game Object's Rigid Body to Sleep at least one frame.")]
	public class Sleep : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Rigidbody))]
		public FsmOwnerDefault gameObject;

		public override void Reset()
		{
			gameObject = null;
		}

		public override void OnEnter()
		{
			DoSleep();

			Finish();
		}

		void DoSleep()
		{
			// Resolves the owner-default setting to either the FSM's own object or the object that
			// was specified.
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null)
			{
				return;
			}

			if (go.rigidbody == null)
			{
				return;
			}

			go.rigidbody.Sleep();
		}
	}
}
