using System;
using UnityEngine;

/// <summary>
/// One part of a monkey's face (an eye or the mouth): the object that shows it.
/// </summary>
[Serializable]
public class MonkeyFaceFeature
{
	public GameObject target;
}
