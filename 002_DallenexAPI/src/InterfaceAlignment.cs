using UnityEngine;

/// <summary>
/// Marks a part of the UI to be kept at one of the nine screen anchors by ScaleInterface.
/// </summary>
public class InterfaceAlignment : MonoBehaviour
{
	public ScaleAlignment scaleAlignment;
}
