/// <summary>
/// Maps the left and right GUI buttons to the puzzle speed label's previous and next speed.
/// </summary>
public class PuzzleSpeedSelectorLabelKeys : SelectorButtonController
{
	public SELSAVIAGuiPuzzleSpeedSelectorLabel label;
	
	public override void NextValue()
	{
		this.label.SelectNextSpeed();
	}
	
	public override void PreviousValue()
	{
		this.label.SelectPreviousSpeed();
	}
}
