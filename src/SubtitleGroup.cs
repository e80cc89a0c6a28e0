/*
 * Holds the ordered line transforms that SubtitlePlayer shows for one group.
 */
using UnityEngine;

[AddComponentMenu("Six Sides of the World/Subtitles/Subtitle Group")]
public class SubtitleGroup : MonoBehaviour {
	public Transform[] Lines;
}
