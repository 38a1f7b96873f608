using UnityEngine;

/// <summary>
/// Base of the scripts that live once for the whole game, handed out by ResourceScriptManager.
/// </summary>
public class StaticScript : MonoBehaviour
{
}
