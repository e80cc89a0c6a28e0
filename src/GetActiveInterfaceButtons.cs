/*
 * PlayMaker action that copies the three in-game interface button flags from the scene's Level
 * object into FSM bool variables, then finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Level]" )]
[Tooltip( "Comprueba qué botones de la interfaz in-game están activos" )]
public class GetActiveInterfaceButtons : FsmStateAction
{
    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Find player Button")]
    public FsmBool showFindPlayerButton;

    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Previous Planet Button")]
    public FsmBool previousPlanetButton;

    [RequiredField]
    [UIHint(UIHint.Variable)]
    [Tooltip("Next Planet Button")]
    public FsmBool nextPlanetButton;

    public override void OnEnter()
    {
        // The Level is looked up again on each entry. The scene must hold an active Level, because
        // the three reads below use it without a null check.
        Level lvl = (Level) Object.FindObjectOfType(typeof(Level));

        showFindPlayerButton.Value = lvl.EnableFindPlayerButton;
        previousPlanetButton.Value = lvl.EnablePreviousPlanetButton;
        nextPlanetButton.Value = lvl.EnableNextPlanetButton;

        Finish();
    }
}
