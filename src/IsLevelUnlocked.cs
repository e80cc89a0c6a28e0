/*
 * PlayMaker action that asks UserData whether a world and level pair is unlocked, stores the
 * result in a bool variable and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Mirar si el nivel está desbloqueado" )]
public class IsLevelUnlocked : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [Tooltip("Level Number")]
    public FsmInt level;

    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Store Result")]
    public FsmBool storeResult;

    public override void OnEnter()
    {
        storeResult.Value = UserData.IsLevelUnlocked( world.Value, level.Value );

        Finish();
    }
}
