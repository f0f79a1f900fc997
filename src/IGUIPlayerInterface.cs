/// <summary>
/// The common base of the GUI-facing interfaces.
/// </summary>
public interface IGUIPlayerInterface
{
}
