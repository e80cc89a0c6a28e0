using UnityEngine;
using System.Collections;
/// <summary>
/// Este es el script generico que todos los botones necesitan en sus comportamientos.
/// </summary>

public abstract class AbstractPressButton : MonoBehaviour
{
	/// <summary>
	/// Cuales elementos necesitan ser activados por este boton en caso de presion
	/// </summary>
	public TransformArray[] ActivateElementLines;

	/// <summary>
	/// Variable que indica que tipo de comportamiento se tiene.
	/// </summary>
	public ButtonType Type;

	/// <summary>
	/// El tiempo que ha de tardar cada cosa en activarse o deactivarse.
	/// </summary>
	public float timeBetweenElementActivation;

	/// <summary>
	/// El tiempo durante el que permanece activado el boton si es un boton temporizado o 
	/// en loop
	/// </summary>
	public float timedButtonTime;

	/// <summary>
	/// Tiempo en segundos que se le resta a currentActivationTime en caso de 
	/// que se de un Loop para que no todos los loops comiencen de 0. Si es superior
	/// a timedButtonTime comienza activado y en el estado correspondiente
	/// </summary>
	public float loopButtonStartOffset;

	/// <summary>
	/// Variable que indica el timer actual del boton en modo temporizado
	/// </summary>
	private float currentActivationTime;

	/// <summary>
	/// Variable que indica que si ha sido activado en caso de que sea requerido por el boton
	/// </summary>
	public bool isActive;

	private PlayMakerFSM fsm;
	
	/// <summary>
	/// Metodo que obliga a todos los finalhijos, a asignar las variables
	/// que necesiten, a los elementos que se vayan a activar por el boton.
	/// </summary>
	protected abstract void InitializeButton ();

	/// <summary>
	/// Metodo para asignar El tipo de uso del boton cuando sea tocado.
	/// </summary>
	/// <param name="line">Indica el grupo al que llega la señal de activacion</param>
	/// <param name="elementIndex">Objeto al que llega la señal de activacion</param>
	protected abstract void TriggerActivate (int line, int elementIndex);

	/// <summary>
	/// Metodo para asignar El tipo de desuso del boton cuando no se use.
	/// </summary>
	/// <param name="line">Indica el grupo al que llega la señal de activacion</param>
	/// <param name="elementIndex">Objeto al que llega la señal de activacion</param>
	protected abstract void TriggerDeactivate (int line, int elementIndex);

	/// <summary>
	/// Metodo para des-asignar El tipo de desuso del boton cuando se deja de presionar.
	/// </summary>
	/// <param name="line">Indica el grupo al que llega la señal de activacion</param>
	/// <param name="elementIndex">Objeto al que llega la señal de activacion</param>
	protected abstract void Deactivation (int line, int elementIndex);

	/// <summary>
	/// Al entrar en el trigger lo que tiene que hacer el boton adicionalmente.
	/// </summary>
	/// <param name="other">Elemento que pis el boton</param>
	protected abstract void TriggerEnterEvent (Collider other);

	/// <summary>
	/// Al salir del trigger lo que tiene que hacer el boton adicionalmente.
	/// </summary>
	/// <param name="ohter">Elemento que dejó de pisar el boton</param>
	protected abstract void TriggerExitEvent (Collider ohter);

	// Use this for initialization
	void Start ()
	{
		// A Loop button whose offset exceeds the timed period starts in the opposite state with
		// the remainder. Example: offset 5, time 3 starts flipped with 2 seconds already counted.
		fsm = this.GetComponent<PlayMakerFSM> ();
		if(Type == AbstractPressButton.ButtonType.Loop){
			if(loopButtonStartOffset > timedButtonTime){
				isActive = !isActive;
				currentActivationTime = loopButtonStartOffset - timedButtonTime;
			}else{
				currentActivationTime = loopButtonStartOffset;
			}
		}
	}
	
	// Metodo para activar las variables que se requieran de los elementos a activar.
	public void Init ()
	{
		InitializeButton ();
	}
	
	// TriggerEnter del boton
	void OnTriggerEnter (Collider other)
	{
		if (other == null) {
			return;
		}
		StartCoroutine ("TriggerEnter" , other);
	}

	private IEnumerator TriggerEnter (Collider other)
	{
		// Only objects tagged Player press buttons.
		if (other.tag != "Player") {
			yield break;	
		}
		if(Type == AbstractPressButton.ButtonType.Loop){
			yield break;
		}
		// An already active Activator or Timed button, or an inactive InverseTimed one, ignores a
		// new press; Loop buttons ignore presses entirely.
		if (isActive && Type == AbstractPressButton.ButtonType.Activator) {
			yield break;	
		} else if (isActive && Type == AbstractPressButton.ButtonType.Timed) { 
			yield break;
		} else if (!isActive && Type == AbstractPressButton.ButtonType.InverseTimed) {
			yield break;
		}
		
		// The extra enter behaviour runs before the null check on the lines, so it still fires
		// when no lines are set.
		TriggerEnterEvent (other);

		bool activate = true;
		if (ActivateElementLines == null) {
			yield break;
		}

		for (int i = 0; i<ActivateElementLines.Length; i++) {
			// Toggle buttons that are active, and InverseTimed or InverseHold buttons, switch
			// their lines off on enter; all other cases switch them on.
			if (Type != AbstractPressButton.ButtonType.Toggle || (Type == AbstractPressButton.ButtonType.Toggle && !isActive)) {
				if (Type != AbstractPressButton.ButtonType.InverseTimed && Type != AbstractPressButton.ButtonType.InverseHold) {
					StartCoroutine ("ActivateLine", i);
				} else {
					Debug.Log ("Desactivarrr");
					StartCoroutine ("DeactivateLine", i);
					activate = false;
				}
			} else {
				Debug.Log ("Desactivarrr");
				StartCoroutine ("DeactivateLine", i);
				activate = false;
			}
		}
		
		// Each press restarts the timer, so a Timed button's full period counts from the latest
		// press.
		currentActivationTime = 0.0f;
		isActive = activate;
		yield return null;
	}

	// TriggerExit del boton
	void OnTriggerExit (Collider other)
	{
		StartCoroutine ("TriggerExit" , other);
	}
	private IEnumerator TriggerExit (Collider other)
	{
		if (other.tag != "Player") {
			yield break;
		}
		TriggerExitEvent(other);

		if (ActivateElementLines == null) {
			yield break;
		}

		// Only Hold and InverseHold buttons react to the player leaving; Hold switches lines off,
		// InverseHold switches them back on.
		if(Type != AbstractPressButton.ButtonType.Hold && Type != AbstractPressButton.ButtonType.InverseHold){
			yield break;
		}

		if(Type == AbstractPressButton.ButtonType.Hold){
			for(int i = 0 ; i<ActivateElementLines.Length ; i++){
				StartCoroutine("DeactivateLine", i);
			}
		}else{
			for(int i = 0 ; i<ActivateElementLines.Length ; i++){
				StartCoroutine("ActivateLine", i);
			}
		}
	}

	/// <summary>
	/// Used by other buttons to force this one off; it does nothing if the button is already
	/// inactive, and it leaves isActive unchanged.
	/// </summary>
	protected void Deactivatebutton(){
		if (!isActive) {
			return;
		}
		for (int i = 0; i<ActivateElementLines.Length; i++) {
			StartCoroutine ("DeactivateLine", i);
		}
	}
	private IEnumerator Deactivate ()
	{
		for (int i = 0; i<ActivateElementLines.Length; i++) {
			StartCoroutine ("DeactivationLine", i);
		}
		isActive = false;
		yield return null;
	}

	/// <summary>
	/// Elements of a line are reached one at a time, waiting timeBetweenElementActivation between
	/// each, so the whole line takes elements times that delay.
	/// </summary>
	private IEnumerator ActivateLine (int lineIndex)
	{ 
		for (int i = 0; i<ActivateElementLines[lineIndex].elements.Length; i++) {
			TriggerActivate (lineIndex, i);
			yield return new WaitForSeconds (timeBetweenElementActivation);	
		}
	}

	private IEnumerator DeactivateLine (int lineIndex)
	{ 
		for (int i = 0; i<ActivateElementLines[lineIndex].elements.Length; i++) {
			TriggerDeactivate (lineIndex, i);
			yield return new WaitForSeconds (timeBetweenElementActivation);	
		}
	}

	private IEnumerator DeactivationLine (int lineIndex)
	{ 
		for (int i = 0; i<ActivateElementLines[lineIndex].elements.Length; i++) {
			Deactivation (lineIndex, i);
			yield return new WaitForSeconds (timeBetweenElementActivation);	
		}
	}

	void Update ()
	{
		// The timer runs only for an active Timed button, an inactive InverseTimed button, or any
		// Loop button.
		if ((Type != AbstractPressButton.ButtonType.Timed || !isActive) && 
		    (Type != AbstractPressButton.ButtonType.InverseTimed || isActive) &&
		    Type != AbstractPressButton.ButtonType.Loop) {
			return; 
		}
		// Scaled by PuzzleConfig.GameSpeed so timers follow the game speed rather than real time.
		currentActivationTime += Time.deltaTime * PuzzleConfig.GameSpeed;
		if(currentActivationTime > timedButtonTime){
			currentActivationTime = 0.0f;
			if(isActive){
				isActive = false;
				for (int i = 0 ;i <ActivateElementLines.Length ; i++){
					Debug.Log("Desactivar las cosicas del botón");
					StartCoroutine("DeactivateLine" , i);
				}
			}else if(!isActive){
				// A Timed button that expires stays off; only Loop and InverseTimed buttons turn
				// back on.
				if(Type == AbstractPressButton.ButtonType.Loop || Type == AbstractPressButton.ButtonType.InverseTimed){
					isActive = true;
					for (int i = 0 ;i <ActivateElementLines.Length ; i++){
						StartCoroutine("ActivateLine" , i);
					}
				}
		
			}
		}
	}


	public enum ButtonType
	{
		Activator		= 0,	//Types:
		Hold			= 1,	//Desactivates On Out
		InverseHold		= 2,	//Activates On Out
		Toggle			= 3,	//Changing State With On Enter
		Timed			= 4,	//Timer Activated
		InverseTimed	= 5,	//Timer deactivaetd
		Loop			= 6		//Timer Loops
	}
	
	public bool IsActive {
		get {
			return isActive;
		}
	}
	
	/// <summary>
	/// Fraction of the timed period used, capped at 1. Example: 1.5 of 3 seconds gives 0.5.
	/// </summary>
	public float TimeConsumed {
		get{ 
			float timeConsumed = (currentActivationTime / timedButtonTime);
			if (timeConsumed > 1.0f) {
				timeConsumed = 1.0f;	
			}
			return timeConsumed;
		}
	}
	
	public void RestartLevel ()
	{ 
		currentActivationTime = 0.0f;
		// Pending coroutines are stopped by name so no delayed element switch lands after the
		// level restart.
		StopCoroutine ("TriggerEnter");
		StopCoroutine ("TriggerExit");
		StopCoroutine ("ActivateLine");
		StopCoroutine ("DeactivateLine");
		if (fsm == null) {
			fsm = this.GetComponent<PlayMakerFSM> ();
		}
		
		// The FSM is fetched here as well, since a restart can come before Start has run.
		fsm.SendEvent ("RESTARTLEVEL");	
		Init ();	
	}
}

[System.Serializable]
public class TransformArray {
	public Transform[] elements;
}
