/*
 * PlayMaker action that asks UserData whether a given world and level are completed, writes the
 * answer into a bool variable and finishes on entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Comprueba si se ha completado un nivel determinado" )]
public class CheckLevelCompleted : FsmStateAction
{
    [RequiredField]
    [Tooltip("Número de mundo al que pertenece el nivel")]
    public FsmInt WorldNumber;

    [RequiredField]
    [Tooltip("Número de nivel del mundo")]
    public FsmInt LevelNumber;

    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Check Value")]
    public FsmBool storeBool;

    public override void OnEnter()
    {
        // Both numbers go to UserData as they are, with no range check here.
        storeBool.Value = UserData.IsLevelCompleted(WorldNumber.Value, LevelNumber.Value);

        Finish();
    }
}
