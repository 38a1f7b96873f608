using UnityEngine;

/// <summary>
/// Menu selector point choices: BOTH at zero by default, LEFT, RIGHT or NONE.
/// </summary>
public enum MenuSelectorPointType {
	BOTH,
	LEFT,
	RIGHT,
	NONE
}
