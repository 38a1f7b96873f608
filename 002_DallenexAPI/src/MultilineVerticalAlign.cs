using UnityEngine;

/// <summary>
/// Vertical alignment choices for multiline text: TOP, MIDDLE or BOTTOM, TOP by default.
/// </summary>
public enum MultilineVerticalAlign {
	TOP,
	MIDDLE,
	BOTTOM
}
