/// <summary>
/// Contract for an object that is switched on or off through one boolean call.
/// </summary>
public interface IActivable
{
    void SetEnabled(bool newEnabled);
}
