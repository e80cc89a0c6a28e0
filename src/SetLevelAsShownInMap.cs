/*
 * PlayMaker action that writes to UserData whether a level counts as already shown on the map,
 * following the setAsShown flag, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Pone el nivle como ya mostrado en el mapa" )]
public class SetLevelAsShownInMap : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [Tooltip("Level Number")]
    public FsmInt level;

    [RequiredField]
    [Tooltip("Set As Shown")]
    public FsmBool setAsShown;

    public override void OnEnter()
    {
        UserData.setLevelShowedInMap( world.Value, level.Value, setAsShown.Value );


        Finish();
    }
}
