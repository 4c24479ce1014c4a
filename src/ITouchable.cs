/// <summary>
/// Contract for objects that respond to a single parameterless Click call.
/// </summary>
public interface ITouchable
{
    void Click();
}
