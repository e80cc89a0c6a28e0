/*
 * Keeps an object's current preset state index and lets each subclass apply it. Start fetches
 * components and applies initialState as the initial change. SetState records the index and
 * applies it as a later change, and subclasses use it as an array index.
 */
using UnityEngine;

public abstract class ObjectStateManager : MonoBehaviour
{
	[SerializeField] public int initialState;

	private int currentState;

	protected abstract void GetNeededComponents ();

	protected abstract void ChangeState(int stateID , bool initial);

	// Use this for initialization
	void Start ()
	{
		GetNeededComponents ();
		SetInitialState ();
	}

	public void SetState(int stateID){
		currentState = stateID;
		ChangeState (stateID , false);
	}

	public void SetInitialState(){
		currentState = initialState;
		ChangeState (currentState , true);
	}
	
	public int CurrentState {
		get {
			return currentState;
		}
	}
}
