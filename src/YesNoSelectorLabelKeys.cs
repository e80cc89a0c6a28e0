/// <summary>
/// Both the left and right GUI buttons flip the yes/no label between its two values.
/// </summary>
public class YesNoSelectorLabelKeys : SelectorButtonController
{
	public YesNoToggleLabel label;
	
	public override void NextValue()
	{
		this.label.Toggle();
	}
	
	public override void PreviousValue()
	{
		this.label.Toggle();
	}
}
