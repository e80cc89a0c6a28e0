using UnityEngine;

/// <summary>
/// Componente de gestión del clic sobre el control GUI.
/// Implementa el objeto que será notificado en caso de producirse un click sobre su control asociado.
/// Al producirse el click, ejecutará la función OnGUIClick en todos los componentes asignados en OnClickBehaviors.
/// </summary>
[AddComponentMenu("SELSAVIA Game Tools/GUI/Components/Click Component")]
public class SELSAVIAGuiClickComponent : MonoBehaviour {
	/// <summary>
	/// Propiedades públicas
	/// </summary>
	///
	
	public MonoBehaviour[] OnClickBehaviors;			//Componente (de tipo Behaviour) que será notificado en caso de producirse un click con el botón izquierdo del ratón. Si el parámetro es null, no hará nada
	/// <summary>
	/// DoClick busy-waits this many real seconds on the main thread, so the whole game freezes for
	/// this time on each click.
	/// </summary>
	public float clickDelay=0.1f;														//Tiempo que esperará la transición activa antes de lanzar el evento OnClick. En segundos
	
	/// <summary>
	/// Propiedades privadas
	/// </summary>
	private bool isclicking=false;	//Indica si el control está actualmente en un click. Evita la repetición del click mientras se procesa
	
	void OnEnable () {
		isclicking=false;
	}
	
	/// <summary>
	/// Activa un click en este control
	/// </summary>
	public void DoClick(){
		// Re-entrancy guard: a click triggered while one is already running is dropped.
		if(isclicking){return;}
		isclicking=true;
		float waitTime=Time.realtimeSinceStartup;
		// Spins on real time so the wait ignores Time.timeScale.
		while(Time.realtimeSinceStartup-waitTime<clickDelay){
			
		}
		LaunchClick();
	}
	
	/// <summary>
	/// Retorna un valor que indica si el elemento actual
	/// está realizando un OnGUIClick
	/// </summary>
	/// <value>
	/// 	<c>true</c> if this instance is click active; otherwise, <c>false</c>.
	/// </value>
	public bool IsClickActive{
		get{
			return isclicking;
		}
	}
	
	/// <summary>
	/// Notificar el click izquierdo a todos los componentes asociados en el array de OnClickBehaviours.
	/// En caso de que el valor del contenedor sea null, no mostrar ningún error.
	/// En caso de que el array tenga assignadas instancias del MonoBehaviors invocará en cada una
	/// el método OnGUIClick
	/// </summary>
	private void LaunchClick(){
		if(OnClickBehaviors!=null){
			for(int i=0;i<OnClickBehaviors.Length;i++){
				// Invoke with delay 0 schedules OnGUIClick for later rather than calling it now,
				// so isclicking is cleared below before the receivers run. An empty slot in the
				// array is passed over.
				if(OnClickBehaviors[i]!=null)
					OnClickBehaviors[i].Invoke("OnGUIClick",0);
			}
		}
		isclicking=false;
	}
}
