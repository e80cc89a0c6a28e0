using UnityEngine;
using HutongGames.PlayMaker;

/// <summary>
/// Borra los datos del usuario
/// </summary>
[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Borra los datos de la partida del usuario" )]
public class DeleteUserData : FsmStateAction
{
    public override void OnEnter()
    {
        // Clears the saved progress and finishes at once.
        UserData.DeleteUserData();

        Finish();
    }
}
