/*
 * PlayMaker action that records in UserData whether a world has been shown on the map, following
 * the setAsShown flag, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Pone el mundo como ya mostrado en el mapa" )]
public class SetWorldAsShownInMap : FsmStateAction
{
    [RequiredField]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [Tooltip("Set As Shown")]
    public FsmBool setAsShown;

    public override void OnEnter()
    {
        UserData.setWorldShowedInMap( world.Value, setAsShown.Value );
        
        Finish();
    }
}
