using UnityEngine;

/// <summary>
/// A toast message; the alert handler shows it for lifeTime seconds.
/// </summary>
public class DallenexAlert : MonoBehaviour {
	public tk2dTextMesh text;
	public float lifeTime;

	public void SetText(string text) {
		this.text.text = text;
		this.text.Commit();
	}
}
