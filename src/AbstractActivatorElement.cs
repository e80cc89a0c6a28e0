/*
 * Switches rows of scene objects on or off one element at a time, leaving what each switch does to
 * a subclass. Activate and Deactivate start one coroutine per row, so rows run side by side while
 * each row steps through its elements with a pause between them. InitElement must run, through
 * Init, before any activation, since the trigger hooks read the lookups it builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public abstract class AbstractActivatorElement : MonoBehaviour{
	
	public TransformArray[] ActivateElementLines;
	public float timeBetweenElementActivation = 0.01f;
	public bool isActive;
	
	protected Dictionary<int, Dictionary<int,PlayMakerFSM>> ActivateFSms;
	
	protected abstract void InitElement();
	
	protected abstract void TriggerActivate(int line, int elementIndex);
	
	protected abstract void TriggerDeactivate(int line, int elementIndex);
	
	
	public void Start(){
		
	}
	
	public void Init(){
		this.InitElement ();
	}
	
	public void Activate(){
		this.StartCoroutine ("Activation");
	}
	
	public void Deactivate(){
		this.StartCoroutine("Deactivation");
	}
	
	public void RestoreAfterRestart(){
		// Stops row walks still in progress before the lookups are rebuilt.
		this.StopAllCoroutines ();
		this.InitElement ();
	}
	
	private IEnumerator Activation(){
		int i = 0;
		while (i < ActivateElementLines.Length) {			
			this.StartCoroutine(ActivateLine(i));
			i++;			
		}
		// Set as soon as the row coroutines have started, before their later elements are reached.
		this.isActive = true;
		yield return null;
		
	}
	
	private IEnumerator Deactivation(){
		int i = 0;
		while (i < ActivateElementLines.Length) {			
			this.StartCoroutine(DeactivateLine(i));
			i++;			
		}
		this.isActive = false;
		yield return null;
	}
	
	private IEnumerator ActivateLine(int lineIndex){
		int i=0;
		while (i < ActivateElementLines[lineIndex].elements.Length) {
			this.TriggerActivate(lineIndex, i);
			
			yield return new WaitForSeconds(timeBetweenElementActivation);
			i++;
		}
	}
	
	private IEnumerator DeactivateLine(int lineIndex){
		int i=0;
		while (i < ActivateElementLines[lineIndex].elements.Length) {		
			this.TriggerDeactivate(lineIndex, i);
			yield return new WaitForSeconds(timeBetweenElementActivation);
			i++;
		}
	}

}
