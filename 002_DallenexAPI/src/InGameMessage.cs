using UnityEngine;

/// <summary>
/// The text that floats over a fighter ("+2 TURNS", "-10", "BLOCK") and hides after a while.
/// </summary>
public class InGameMessage : MonoBehaviour
{
	public tk2dTextMesh label;
	public float showTime = 1.5f;

	private float hideTime;

	public void Play(string text, Color color1, Color color2, bool useGradient)
	{
		label.text = text;
		label.color = color1;
		label.color2 = color2;
		label.useGradient = useGradient;
		label.Commit();
		hideTime = Time.time + showTime;
	}

	void Update()
	{
		if (Time.time >= hideTime) gameObject.SetActive(false);
	}
}
