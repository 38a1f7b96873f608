using UnityEngine;

/// <summary>
/// A bar shown in part, such as a progress bar: UpdateValue sets the shown fraction (0 to 1) by
/// scaling the quad along x from its left edge.
/// </summary>
public class UIMaskQuad : MonoBehaviour
{
	public float value;

	public void UpdateValue(float value)
	{
		this.value = Mathf.Clamp(value, 0f, 1f);
		Vector3 scale = transform.localScale;
		scale.x = this.value;
		transform.localScale = scale;
	}
}
