/// <summary>
/// An overlay view that shows a message on its error text mesh.
/// </summary>
public class DallenexOverlayErrorView : BaseDallenexView {
	public tk2dTextMesh errorText;

	public void SetError(string message) {
		errorText.text = message;
		errorText.Commit();
	}
}
