using UnityEngine;

/// <summary>
/// enableBehaviors set means the texture starts hidden.
/// </summary>
public class EnableTextureOnEvent : MonoBehaviour {
		
	public bool enableBehaviors = false;
	public GUITexture texture;
	
	// Use this for initialization
	void Start () {	
		texture.enabled = !enableBehaviors;		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
