using UnityEngine;
using System.Collections;

/// <summary>
/// The outfit update: downloads the outfit packs of the monkeys that the settings flag as new, with
/// the progress on its bar, then closes and runs finishedFunc.
/// </summary>
public class UpdateMenu : Window2
{
	public UIMaskQuad progBar;

	private UpdateMenuParams param;

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (UpdateMenuParams)parameters;
		progBar.UpdateValue(0);
		OnOpenComplete();
		StartCoroutine(Download());
		yield break;
	}

	private IEnumerator Download()
	{
		yield return StartCoroutine(Jungle.GetInstance().LoadCharacterAssetBundles(progBar, 0, 1));
		// The full bar shows a moment, and the manager is done opening the window, before it closes.
		yield return new WaitForSeconds(0.5f);
		while (parentManager.GetState() != WindowManagerState.IDLE)
		{
			yield return null;
		}
		CloseSelf();
		if (param.finishedFunc != null)
		{
			param.finishedFunc();
		}
	}
}
