using UnityEngine;

/// <summary>
/// Saves nothing; restoring the level calls RestoreAfterRestart on the assigned melting block,
/// which puts it back unbroken.
/// </summary>
public class MeltingBoxGameState : ObjectGameState
{
	public MeltingBlock meltingBlock;
	
	protected override void Init()
	{
	}
	
	protected override void SaveInitialState ()
	{
	}
	
	protected override void RestoreInitialState ()
	{
		meltingBlock.RestoreAfterRestart();
	}
}
