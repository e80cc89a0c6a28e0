using System;
using UnityEngine;

[Serializable]
public class SELSAVIAInputValue
{
	public enum AxisType
	{
		Mouse,
		MouseNoSensitivity,
		PadLookVertical,
		PadLookHorizontal,
		PadMove,
		PadNoSensitivity
	}
	
	public string InputID;
	
	public KeyCode primaryKey;
	public KeyCode secondaryKey;
	
	public SELSAVIAInputValue.AxisType primaryAxisType;
	public SELSAVIAInputValue.AxisType secondaryAxisType;
	
	/// <summary>
	/// Chooses between the key fields and the axis fields; SELSAVIAInput reads only the side this
	/// flag names.
	/// </summary>
	public bool isAxis;
	public bool invertAxis;
	
	public string primaryAxisName = string.Empty;
	public string secondaryAxisName = string.Empty;
}
