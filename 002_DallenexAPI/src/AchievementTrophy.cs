using UnityEngine;

/// <summary>
/// A trophy in the Cave's gallery, standing for one achievement. Tapped, it opens the achievement's
/// info, unless the touch became a drag of the achievements view (which clears isAvailable).
/// </summary>
[RequireComponent(typeof(InputElement))]
public class AchievementTrophy : MonoBehaviour
{
	public static bool isAvailable;

	public AchievementType type;

	void OnEnable()
	{
		GetComponent<InputElement>().inputAction += OnInputAction;
	}

	void OnDisable()
	{
		GetComponent<InputElement>().inputAction -= OnInputAction;
	}

	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.DOWN)
		{
			// A new touch; dragging the view from here clears it again.
			isAvailable = true;
		}
		else if (action == InputElement.InputAction.CLICK && isAvailable)
		{
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AchievementInfoMenu", new AchievementInfoMenuParams
			{
				achievement = AchievementManager.GetInstance().GetAchievement(type)
			});
		}
	}
}
