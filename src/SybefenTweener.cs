/// <summary>
/// The same tweener as AceTweener under its other name.
/// </summary>
public class SybefenTweener : AceTweener
{
}
