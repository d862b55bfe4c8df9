/// <summary>
/// One translated string, held in its public text field.
/// </summary>
public class LocalizationText
{
	public string text;
	public LocalizationText() { }
}
