/// <summary>
/// Base of the parameters a window is opened with; each window reads its own subclass.
/// </summary>
public class Window2Params
{
}
