/// <summary>
/// Maps the right GUI button to raising graphic quality and the left button to lowering it.
/// </summary>
public class QualitySelectorLabelKeys : SelectorButtonController
{
	public SELSAVIAGuiGraphicQualitySelectorLabel label;
	
	public override void NextValue()
	{
		this.label.IncreaseQuality();
	}
	
	public override void PreviousValue()
	{
		this.label.DecreaseQuality();
	}
}
