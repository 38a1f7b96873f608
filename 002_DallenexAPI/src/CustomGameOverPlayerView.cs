using UnityEngine;

/// <summary>
/// One placing on the custom game results board: the player's name and a star per win.
/// </summary>
public class CustomGameOverPlayerView : MonoBehaviour
{
	public tk2dTextMesh nameLabel;
	public GameObject star;
}
