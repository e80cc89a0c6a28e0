/*
 * Serializable pairing of a display name with a Unity SystemLanguage.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguajeInfo
{
	public string Name = string.Empty;
	public SystemLanguage language = SystemLanguage.English;
}
