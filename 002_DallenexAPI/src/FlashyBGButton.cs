/*
 * Alternates the text's second gradient colour between two colours every interval seconds of real
 * time, so it keeps flashing even when the time scale is zero.
 */
using UnityEngine;

public class FlashyBGButton : MonoBehaviour
{
	public tk2dTextMesh flashText;

	public Color colour1;

	public Color colour2;

	public float interval;

	private float lastTime;

	private int count;

	public void OnEnable()
	{
		// Starting one second ahead delays the first swap to 1 + interval seconds; that swap picks
		// colour2 because count becomes odd.
		lastTime = Time.realtimeSinceStartup + 1f;
		flashText.color2 = colour1;
		flashText.Commit();
	}

	private void Update()
	{
		if (Time.realtimeSinceStartup - lastTime > interval)
		{
			lastTime = Time.realtimeSinceStartup;
			count++;
			flashText.color2 = ((count % 2 == 0) ? colour1 : colour2);
			flashText.Commit();
		}
	}
}
