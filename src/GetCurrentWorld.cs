/*
 * PlayMaker action that reads the current world number from UserData into an FSM int variable and
 * finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Obtiene el mundo actual" )]
public class GetCurrentWorld : FsmStateAction
{
    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("World Number")]
    public FsmInt world;

    public override void OnEnter()
    {
        world.Value = UserData.getCurrentWorld();

        Finish();
    }
}
