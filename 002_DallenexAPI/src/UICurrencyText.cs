using UnityEngine;

/// <summary>
/// A price or balance label: a number (or a word) on a text mesh.
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class UICurrencyText : MonoBehaviour
{
	public void UpdateValue(int value)
	{
		UpdateText(value.ToString());
	}

	public void UpdateValue(string value)
	{
		UpdateText(value);
	}

	public void UpdateText(string text)
	{
		tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
	}
}
