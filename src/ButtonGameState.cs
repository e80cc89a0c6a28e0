/*
 * Records the button's isActive flag when the level state is saved, and on restore writes it back
 * and calls the button's RestartLevel.
 */
using UnityEngine;

public class ButtonGameState : ObjectGameState
{
	AbstractPressButton button;
	
	protected override void Init()
	{
		button = GetComponent<AbstractPressButton>();
	}
	
	bool initialActive;

	protected override void SaveInitialState ()
	{
		initialActive = button.isActive;
		
	}
	
	protected override void RestoreInitialState ()
	{
		button.isActive = initialActive;
		button.RestartLevel();
	}
}
