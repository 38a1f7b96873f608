using System;
using UnityEngine;

/// <summary>
/// A model worn on a body part, such as a hat: prefab is copied onto parentNode.
/// </summary>
[Serializable]
public class AddonItem : WearableItem
{
	public BodyPart parentNode;
	public GameObject prefab;
}
