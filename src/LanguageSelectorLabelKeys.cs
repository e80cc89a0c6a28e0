/// <summary>
/// Maps the left and right GUI buttons to stepping the language label backward and forward.
/// </summary>
public class LanguageSelectorLabelKeys : SelectorButtonController
{
	public SELSAVIAGuiLanguageSelectorLabel label;
	
	public override void NextValue()
	{
		this.label.SelectNextLanguage();
	}
	
	public override void PreviousValue()
	{
		this.label.SelectPreviousLanguage();
	}
}
