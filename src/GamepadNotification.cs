/*
 * Stores one gamepad notification as an asset: a light color gradient, left and right rumble
 * curves, and flags for looping, blending and which outputs play.
 */
using UnityEngine;

[System.Serializable]
public class GamepadNotification : ScriptableObject {
    public Gradient dualshockColor;

    public AnimationCurve leftRumbleValue;
    [Tooltip("Use a copy of the left curve as the right curve")]
    public bool useLeftCurveAsRight;
    public AnimationCurve rightRumbleValue;

    public bool blendWithDefaultColor;

    public bool loop;
    public float loopOffset;

    public bool useDualshockColor = true;
    public bool useRumble = true;
}
