/*
 * PlayMaker action that hands a text group name to a SubtitlePlayer for display, along with
 * whether the texts hide when playback ends. It finishes without waiting for playback.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six sides of The World [Subtitles]" )]
public class PlaySubtitle : FsmStateAction
{
    [RequiredField]
    public SubtitlePlayer SubtitlePlayer;

    [RequiredField]
    public FsmString TextGroupToDisplay;

    [RequiredField]
    public FsmBool HideTextsOnEnd;

    public override void OnEnter()
    {
        SubtitlePlayer.DisplayTextGroup( TextGroupToDisplay.Value, HideTextsOnEnd.Value );
        Finish( );
    }

    public override string ErrorCheck()
    {
        // Returning null reports no setup errors to the editor.
        return null;
    }

}
