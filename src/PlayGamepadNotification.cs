using UnityEngine;

/// <summary>
/// Sends notification to the shared player on Start, on OnEnable, or both, as the flags select.
/// </summary>
public class PlayGamepadNotification : MonoBehaviour {
    public GamepadNotification notification;

    public bool playOnStart = false;
    public bool playOnEnable = false;

    // Use this for initialization
	void Start () {
        if(playOnStart)
            Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// With both flags set, the first activation plays twice, once from OnEnable and once from
    /// Start.
    /// </summary>
    void OnEnable()
    {
        if(playOnEnable)
            Play();
    }

    private void Play()
    {
        GamepadNotificationPlayer.Player.PlayNotification(notification);
    }
}
