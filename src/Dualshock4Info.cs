/*
 * Holds one static light colour that any code can read or set.
 */
using UnityEngine;

public static class Dualshock4Info {
	public static Color defaultLightColor;
}
