/*
 * PlayMaker action that passes a world, a level and the unlock flag to UserData to set that
 * level's unlocked state, then finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Desbloquear nivel" )]
public class UnLockLevel : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [Tooltip("Level Number")]
    public FsmInt level;

    [RequiredField]
    [Tooltip("Unlock")]
    public FsmBool unlock;

    public override void OnEnter()
    {
        UserData.UnlockStage( world.Value, level.Value, unlock.Value );

        Finish();
    }
}
