/// <summary>
/// The same button as AceButton under its other name; SybefenButton.buttonDown is OnpointerDown's.
/// </summary>
public class SybefenButton : AceButton
{
}
