using UnityEngine;

/// <summary>
/// Control de gestión de la selección de gráficos
/// Gestiona el paso de gráficos basura a máxima calidad
/// La etiqueta que se le debe pasar está oculta y proveniente de los SELSAVIA_Text
/// </summary>
[AddComponentMenu("SELSAVIA Game Tools/GUI/Game Configuration/Graphic Quality Selector")]
[RequireComponent(typeof(GUIText))]
[RequireComponent(typeof(CYDGUITextComponent))]
public class SELSAVIAGuiGraphicQualitySelectorLabel : MonoBehaviour {
	public CYDGUITextComponent[] QualityTexts;
	private int currentQuality;
	private GUIText text;
	private bool isInit;
	
	void Start () {
		Init();
		isInit=true;
	}
	private void OnEnable(){
		if(!isInit){return;}
		Init();
	}
	private void Init(){
		text=guiText;
		// Always restarts from the engine's current quality level, discarding unapplied
		// selections.
		currentQuality=QualitySettings.GetQualityLevel();
		UpdateText();
	}
	
	public void IncreaseQuality(){
		currentQuality++;
		// Clamps rather than wraps. QualityTexts needs one entry per QualitySettings name, in the
		// same order.
		if(currentQuality>QualitySettings.names.Length-1){
			currentQuality=QualitySettings.names.Length-1;
		}
		UpdateText();
	}
	public void DecreaseQuality(){
		currentQuality--;
		if(currentQuality<0){
			currentQuality=0;
		}
		UpdateText();
	}
	
	void Update () {
		// Retries while the translated text is still empty, since translations may load later.
		if(text.text==null || text.text==string.Empty){
			UpdateText();
		}
	}
	
	void UpdateText(){
		text.text=QualityTexts[currentQuality].Text;
	}
	
	public int SelectedQuality{
		get{
			return currentQuality;
		}
	}
}
