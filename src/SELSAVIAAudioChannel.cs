/*
 * A named volume channel; its current value is filled from PlayerPrefs at load and is not
 * serialized.
 */
using UnityEngine;
using System;

[Serializable]
public class SELSAVIAAudioChannel{
	public string channelName;
	[NonSerialized]
	public float currentValue;
	public float defaultValue = 1;
}
