using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory( "Six Sides of The World [Gameplay]" )]
[Tooltip( "Inicia el movimiento inicial de la cámara orbital" )]
public class PlayInitialCameraMovement : FsmStateAction
{

	[RequiredField]
	[UIHint( UIHint.Variable )]
	[Tooltip( "Cámara orbital" )]
	public FsmGameObject cameraObject;

	public FsmEvent finishedEvent;

	private OrbitMouse orbit;

	public override void OnEnter()
	{
		orbit = cameraObject.Value.GetComponent<OrbitMouse>( );

		if ( orbit != null )
		{
			// The orbit component is enabled only for the duration of the sweep.
			orbit.enabled = true;
			orbit.PerformInitialMovement( );
		}
	}

	/// <summary>
	/// Polled each frame; once the sweep stops finding a face, the orbit component is switched off
	/// again and finishedEvent is sent. With no orbit component there is no sweep, and the event is
	/// sent on the first update.
	/// </summary>
	public override void OnUpdate()
	{
		if ( orbit == null || !orbit.IsFindingFace )
		{
			if ( orbit != null )
				orbit.enabled = false;
			Fsm.Event( finishedEvent );
		}
	}

}
