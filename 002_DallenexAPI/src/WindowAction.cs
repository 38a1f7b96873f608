/// <summary>
/// One step for a WindowManager2: open a scene with its parameters, or close a window. Opened
/// windows go into the history unless told otherwise, so OpenPrevious can go back to them.
/// </summary>
public class WindowAction
{
	public WindowActionType type;
	public string scene;
	public Window2 window;
	public Window2Params parameters;
	public bool isAddToHistory = true;
}
