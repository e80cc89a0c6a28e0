/*
 * PlayMaker action that reads from UserData whether a world has ever been shown on the map, stores
 * the answer in a bool variable and finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Mirar si el mundo se ha mostrado alguna vez en el mapa" )]
public class WorldHasBeenShown : FsmStateAction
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
        storeResult.Value = UserData.worldHasBeenShowedInMap( world.Value );

        Finish();
    }
}
