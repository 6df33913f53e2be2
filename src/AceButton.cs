/// <summary>
/// A UI button that raises OnpointerDown's static buttonDown and buttonUp with its object's name.
/// </summary>
public class AceButton : OnpointerDown
{
}
