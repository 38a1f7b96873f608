using UnityEngine;

/// <summary>
/// A window onto content taller than it: boundExtents is the visible area, contentExtents the
/// content (from y 0 down to -height). The content moves up as the area scrolls down, never past
/// its top or bottom; a flick keeps it gliding until the speed dies away.
/// </summary>
public class ScrollArea : MonoBehaviour
{
	public Rect boundExtents;
	public Rect contentExtents;
	public Transform content;

	private float scroll;
	private Vector2 velocity;

	public void ScrollBy(float x, float y, float velocityX, float velocityY)
	{
		velocity = new Vector2(velocity.x + velocityX, velocity.y + velocityY);
		SetScroll(scroll + y);
	}

	public void ScrollToTop()
	{
		velocity = new Vector2(0f, 0f);
		SetScroll(0f);
	}

	void Update()
	{
		if (velocity.y == 0f)
		{
			return;
		}
		SetScroll(scroll + velocity.y);
		velocity = velocity * 0.9f;
		if (Mathf.Abs(velocity.y) < 0.001f)
		{
			velocity = new Vector2(0f, 0f);
		}
	}

	private void SetScroll(float value)
	{
		scroll = Mathf.Clamp(value, 0f, Mathf.Max(0f, contentExtents.height - boundExtents.height));
		if (content != null)
		{
			Vector3 pos = content.localPosition;
			pos.y = scroll;
			content.localPosition = pos;
		}
	}
}
