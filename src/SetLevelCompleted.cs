/*
 * PlayMaker action that records a level's objective count and the state of its three objectives in
 * UserData, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Establece los objetivos compeltados de un nivel" )]
public class SetLevelCompleted : FsmStateAction
{
    [RequiredField]
    [Tooltip("Número de mundo al que pertenece el nivel")]
    public FsmInt WorldNumber;

    [RequiredField]
    [Tooltip("Número de nivel del mundo")]
    public FsmInt LevelNumber;

    [RequiredField]
    [Tooltip("Número de objetivos")]
    public FsmInt LevelObjetives;

    [RequiredField]
    [Tooltip("Objetive 1")]
    public FsmBool storeBool1;

    [RequiredField]
    [Tooltip("Objetive 2")]
    public FsmBool storeBool2;

    [RequiredField]
    [Tooltip("Objetive 3")]
    public FsmBool storeBool3;

    public override void OnEnter()
    {
        // The count is written first. Objectives 1 to 3 are then written regardless of it: with a
        // count of 2, objective 3 still receives storeBool3.
        UserData.SetLevelObjetiveCount( WorldNumber.Value, LevelNumber.Value, LevelObjetives.Value );

        // Objective indices passed to UserData start at 1, not 0.
        UserData.CompleteObjetive( WorldNumber.Value, LevelNumber.Value, 1, storeBool1.Value );
        UserData.CompleteObjetive( WorldNumber.Value, LevelNumber.Value, 2, storeBool2.Value );
        UserData.CompleteObjetive( WorldNumber.Value, LevelNumber.Value, 3, storeBool3.Value );

        Finish();
    }
}
