/*
 * Shows a level-up window: opening it reparents the given monkey under a holder on the UI layer
 * and loops a celebration animation. Pressing OK closes the window, then runs the optional
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonkeyLevelUpMenuParams : Window2Params
{
	public BMonkey monkey;
	public AlertMenu.ClickAction okFunc;
}

public class MonkeyLevelUpMenu : Window2 
{
	public InputElement okButton;
	public GameObject monkeyHolder;
	private MonkeyLevelUpMenuParams param;

	protected override void Enable()
	{
		okButton.inputAction += OnInputAction;
	}

	protected override void Disable() 
	{
		okButton.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action != InputElement.InputAction.PRESS)
			return;
		
		if (target == okButton)
		{
			// The window closes before the callback runs, so the callback sees it already closing.
			CloseSelf();
			if (param.okFunc != null)
				param.okFunc();
		}
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		// This cast throws unless the window is opened with MonkeyLevelUpMenuParams.
		param = (MonkeyLevelUpMenuParams)parameters;

		BMonkey monkey = param.monkey;
		// The local position, rotation and scale are reset so the monkey sits exactly at the
		// holder.
		monkey.transform.parent = monkeyHolder.transform;
		monkey.transform.localPosition = Vector3.zero;
		monkey.transform.localRotation = Quaternion.identity;
		monkey.transform.localScale = Vector3.one;
		monkey.SetToLayer("UI");
		StartCoroutine(DoMonkeyJump(monkey));
		OnOpenComplete();

		yield break;
	}

	private IEnumerator DoMonkeyJump(BMonkey monkey)
	{
		// The loop celebrates, waits for the animation to end, smiles, then pauses 3 seconds,
		// until this component is disabled.
		while (enabled)
		{
			monkey.animManager.isReturnToIdle = true;
			monkey.DoSmallCelebrate(-1);
			while (monkey.animManager.isAnimating)
				yield return null;
			monkey.face.ChangeExpression(EyeType.DEFAULT, MouthType.SMILE);
			yield return new WaitForSeconds(3.0f);
		}
	}
}
