/*
 * PlayMaker action that asks UserData whether a level has already been displayed on the map,
 * writes the answer into a bool and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "mira si el nivel ha sido ya mostrado en el mapa" )]
public class LevelHasBeenShown : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [Tooltip("Level Number")]
    public FsmInt level;

    [RequiredField]
    [Tooltip("Store Result")]
    public FsmBool storeResult;

    public override void OnEnter()
    {
        storeResult.Value = UserData.levelHasBeenShowedInMap( world.Value, level.Value );

        Finish();
    }
}
