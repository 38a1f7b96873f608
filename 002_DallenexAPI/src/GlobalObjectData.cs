/*
 * Serializable pairing of a prefab with its BodyPart parent.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalObjectData
{
	public GameObject prefab;

	public BodyPart parent;
}
