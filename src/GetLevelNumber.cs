/*
 * PlayMaker action that copies the world and level numbers held by the scene's Level object into
 * two FSM int variables, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Obtiene el Mundo y Número de nivel de la escena" )]
public class GetLevelNumber : FsmStateAction
{
    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("World Number")]
    public FsmInt world;

    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Level Number")]
    public FsmInt level;

    public override void OnEnter()
    {
        // These values come from the Level object in the scene, not from UserData, so an active
        // Level must be present.
        Level lvl = (Level)Object.FindObjectOfType(typeof(Level));

        world.Value = lvl.WorldNumber;
        level.Value = lvl.LevelNumber;

        Finish();
    }
}
