using UnityEngine;

/// <summary>
/// Componente para mejorar el comportamiento de los submenús del juego.
/// Actualiza los tamaños de todos los scripts SELSAVIA_Control asociados (incluidos los de los objetos hijos) al activarse el menú
/// </summary>
[AddComponentMenu("SELSAVIA Game Tools/GUI/Menu")]
public class SELSAVIAGuiMenu : MonoBehaviour {
	private SELSAVIAGuiControlComponent[] controls;			//Lista de controles obtenidos al inicializar el objeto
	
	/// <summary>
	/// Obtener todos los controles de este objeto (incluidos los que puedan estar en los hijos) y almacenarlos en controls
	/// </summary>
	void Start () {
		// Passing true includes inactive children, so hidden submenus are collected too.
		controls=transform.GetComponentsInChildren<SELSAVIAGuiControlComponent>(true);
	}
	
	/// <summary>
	/// Actualizar los controles para que se reajusten con el tamaño actual de la pantalla
	/// </summary>
	void OnEnable () {
		// The first enable comes before Start, and then nothing is resized.
		if(controls==null){return;}
		for(int i=0;i<controls.Length;i++){
			controls[i].OnScreenResolutionChanged();						
		}
	}
}
