/*
 * PlayMaker action that pauses the scene's Level when UnPause is false and resumes it when UnPause
 * is true, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Pause/un pause the level" )]
public class PauseUnPauseLevel : FsmStateAction
{
    [RequiredField]
    [Tooltip("Activar o quitar la pausa")]
    public FsmBool UnPause;

    Level level;

    public override void Reset()
    {
		// The Level is looked up only here in Reset. OnEnter relies on the reference cached here
		// rather than searching again.
		level = (Level) Object.FindObjectOfType(typeof(Level));
    }

    public override void OnEnter()
    {
        if ( UnPause.Value )
        {
            level.UnPause();
        }
        else
        {
            level.Pause();
        }

        Finish();
    }
}
