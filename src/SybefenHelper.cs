/// <summary>
/// The same helper as AceHelper under its other name.
/// </summary>
public class SybefenHelper : AceHelper
{
}
