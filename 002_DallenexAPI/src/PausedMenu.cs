/// <summary>
/// Window with no behaviour of its own beyond what Window2 provides.
/// </summary>
public class PausedMenu : Window2 {
}
