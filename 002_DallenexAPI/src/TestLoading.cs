/*
 * Defines a MonoBehaviour with an empty Start method.
 */
using UnityEngine;

public class TestLoading : MonoBehaviour
{
	private void Start()
	{
	}
}
