using UnityEngine;

/// <summary>
/// Sets the controller default light colour once, at scene start.
/// </summary>
public class SetDualshockDefaultColor : MonoBehaviour {
    public Color DualshockDefaultColor;

    // Use this for initialization
    void Start()
    {
        GamepadNotificationPlayer.Player.SetDualshockDefaultColor(DualshockDefaultColor);
    }

    // Update is called once per frame
    void Update()
    {
	
    }
}
