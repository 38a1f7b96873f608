using UnityEngine;

/// <summary>
/// Base of the tracking components: finds the tracking entry named trackingName in the settings,
/// now or when they are next updated, and calls OnGotValidDefintion once it is valid.
/// </summary>
public class RawPlotBehaviour : MonoBehaviour
{
	public string trackingName = string.Empty;

	protected RawplotItemDefinition definition;

	protected virtual void OnEnable()
	{
		GameSettings.gameSettingsUpdated += FindDefinition;
		if (GameSettings.instance != null)
		{
			FindDefinition();
		}
	}

	protected virtual void OnDisable()
	{
		GameSettings.gameSettingsUpdated -= FindDefinition;
	}

	protected virtual void OnGotValidDefintion()
	{
	}

	private void FindDefinition()
	{
		RawplotItem item = null;
		if (definition == null && GameSettings.instance.definition.GetRawplotItem(ref item, trackingName) && item.IsValid())
		{
			definition = item as RawplotItemDefinition;
			OnGotValidDefintion();
		}
	}
}
