using UnityEngine;

/// <summary>
/// Raises submit when Return is pressed while the form is active.
/// </summary>
public class DallenexUIForm : MonoBehaviour {
	public delegate void FormSubmit();

	public event FormSubmit submit;

	void Update() {
		if (Input.GetKeyDown(KeyCode.Return) && submit != null) submit();
	}
}
