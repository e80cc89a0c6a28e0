/*
 * Saves nothing; on restore it only tells the assigned crossFadeMusic component to reset through
 * ResetAfterRestart.
 */
using UnityEngine;

public class CrossfadeMusicGameState : ObjectGameState
{
	public crossFadeMusic crossFade;
	
	protected override void Init()
	{
		
	}
	
	protected override void SaveInitialState ()
	{
		
	}
	
	protected override void RestoreInitialState ()
	{
		crossFade.ResetAfterRestart();
	}
}
