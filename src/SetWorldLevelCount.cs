/*
 * PlayMaker action that stores in UserData how many levels a world has, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Establecer el numero de niveles de un mundo" )]
public class SetWorldLevelCount : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [Tooltip("Number of levels")]
    public FsmInt level;

    public override void OnEnter()
    {
        // The level field holds a count of levels here, not a level index.
        UserData.SetLevelCount( world.Value, level.Value );

        Finish();
    }
}
