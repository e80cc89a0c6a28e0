/*
 * PlayMaker action that treats a world as unlocked when any of its first ten levels is unlocked,
 * and stores that answer in a bool variable.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Mirar si el mundo está desbloqueado, mirando si alguno de sus niveles lo está" )]
public class IsWorldUnlocked : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Store Result")]
    public FsmBool storeResult;

    public override void OnEnter()
    {
        bool unlocked = false;

        // Stops at the first unlocked level. For example, if only level 3 is unlocked, the loop
        // ends after i = 3, and levels above 10 are never checked.
        for ( int i = 1; i <= 10 && !unlocked; i++ )
        {
            unlocked = UserData.IsLevelUnlocked( world.Value, i );
        }

        storeResult.Value = unlocked;

        Finish();
    }
}
