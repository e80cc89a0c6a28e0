/// <summary>
/// Maps the left and right GUI buttons to the previous and next screen resolution.
/// </summary>
public class ScreenResolutionSelectorLabelKeys : SelectorButtonController
{
	public SELSAVIAGuiResolutionSelector label;
	
	public override void NextValue()
	{
		this.label.SelectNextResolution();
	}
	
	public override void PreviousValue()
	{
		this.label.SelectPreviousResolution();
	}
}
