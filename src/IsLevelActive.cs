/*
 * PlayMaker action that reports whether the scene's Level is initialised and not paused. It does
 * this once on entry or, with everyFrame set, on every update while the state runs.
 */
using UnityEngine;
using HutongGames.PlayMaker;

/// <summary>
/// Comprobar si el nivel esta activo o no
/// </summary>
[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Comprobar si el nivel esta activo o no" )]
public class IsLevelActive : FsmStateAction
{
    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Level Active")]
    public FsmBool active;

    public bool everyFrame;

    Level lvl;

    public override void OnEnter()
    {
        // Found once on entry and cached, so OnUpdate keeps reading this same Level instance.
        lvl = (Level) Object.FindObjectOfType(typeof(Level));
	
        active.Value = lvl.isInit && !lvl.IsPaused;

        if ( !everyFrame )
            Finish();
    }

    public override void OnUpdate()
    {
        active.Value = lvl.isInit && !lvl.IsPaused;
    }
}
