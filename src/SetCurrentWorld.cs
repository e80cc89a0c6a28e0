/*
 * PlayMaker action that sets UserData's current position to level 1 of the given world, then
 * finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Establece el mundo actual" )]
public class SetCurrentWorld : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    public override void OnEnter()
    {
        UserData.SetCurrentLevel( world.Value, 1 );

        Finish();
    }
}
