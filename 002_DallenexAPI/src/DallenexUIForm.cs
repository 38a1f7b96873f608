using UnityEngine;

/// <summary>
/// Raises submit when Return is typed in one of the text fields beside it.
/// </summary>
public class DallenexUIForm : MonoBehaviour {
	public delegate void FormSubmit();

	public event FormSubmit submit;

	void OnEnable() {
		foreach (DallenexUITextField field in transform.parent.GetComponentsInChildren<DallenexUITextField>()) field.submit += Submit;
	}

	void OnDisable() {
		foreach (DallenexUITextField field in transform.parent.GetComponentsInChildren<DallenexUITextField>()) field.submit -= Submit;
	}

	void Submit() {
		if (submit != null) submit();
	}
}
