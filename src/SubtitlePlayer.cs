using UnityEngine;

[AddComponentMenu("Six Sides of the World/Subtitles/Subtitle Player")]
public class SubtitlePlayer : MonoBehaviour {
	
	public Transform BackgroundObject;
	public int SubtitleLinesAtOnce = 2;
	
	private const float textDuration = 4;
	private const float timeBetweenLines = 2;
	
	private bool hide = false;
	
	private bool isDisplayingText = false;
	private int currentLine;
	private float textTimer;
	private SubtitleGroup currentGroup;

	// Use this for initialization
	void Start () {
		HideTexts ();
	}
	
	private void HideTexts() {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActiveRecursively(false);
		}
		isDisplayingText = false;
	}
	
	public void DisplayTextGroup(string GroupName, bool hideAtEnd) {
		Transform tGroup = transform.FindChild (GroupName);
		if (tGroup == null) {
			return;
		}
		currentGroup = tGroup.GetComponent<SubtitleGroup> ();
		HideTexts ();
		isDisplayingText = true;
		hide = hideAtEnd;
		textTimer = 0;
		currentLine = 0;
		// The group must have at least one line.
		currentGroup.Lines[0].gameObject.active = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isDisplayingText) {
			return;
		}
		
		float previousTextTimer = textTimer;
		textTimer += Time.deltaTime;
		
		if (BackgroundObject != null) {
			BackgroundObject.gameObject.active = true;
		}
		// A remainder smaller than the previous one means textTimer crossed a multiple of
		// textDuration, which is when a line ends.
		if (textTimer % textDuration < previousTextTimer % textDuration) {
			//La linea
			int endedLine = Mathf.FloorToInt(previousTextTimer / textDuration);
			if (endedLine < currentGroup.Lines.Length && (endedLine < currentGroup.Lines.Length - SubtitleLinesAtOnce || (endedLine >= currentGroup.Lines.Length - SubtitleLinesAtOnce && hide))) {
				currentGroup.Lines[endedLine].gameObject.active = false;
			}
			// endedLine reaches the line count one duration after the last line ends; the group is
			// then hidden or left showing, according to hide.
			if (endedLine == currentGroup.Lines.Length && hide) {
				HideTexts();
			}
			else if (endedLine == currentGroup.Lines.Length && !hide) {
				isDisplayingText = false;
			}
		}
		
		// The 2-second shift makes new lines appear halfway between line ends.
		if ((textTimer + timeBetweenLines) % textDuration < (previousTextTimer + timeBetweenLines) % textDuration) {
			//La linea
			currentLine++;
			if (currentLine < currentGroup.Lines.Length) {
				currentGroup.Lines[currentLine].gameObject.active = true;
			}
		}
	}
}
