/// <summary>
/// The same event hub as AceEvents under its other name, so both names reach the same fields.
/// </summary>
public class SybefenEvents : AceEvents
{
}
