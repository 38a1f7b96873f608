/*
 * Fills a monkey info panel, showing the monkey's name in capitals on the title label.
 */
using System;
using UnityEngine;

public class MonkeyInfoPanel : MonoBehaviour
{
	public tk2dTextMesh titleLabel;
	public tk2dTextMesh level1;
	public tk2dTextMesh level2;
	public UIMaskQuad bar;
	public tk2dSprite bg;

	public void UpdateInfo(bool isUnlocked, string monkeyName, int curLevel, int nextLevel, float per)
	{
		// A null monkeyName throws here. tk2d text only redraws after Commit.
		titleLabel.text = monkeyName.ToUpper();
		titleLabel.Commit();

		level1.gameObject.SetActive(isUnlocked);
		level2.gameObject.SetActive(isUnlocked);
		bar.gameObject.SetActive(isUnlocked);
		bg.gameObject.SetActive(isUnlocked);
		if(isUnlocked)
		{
		}

		level1.gameObject.SetActive(false);
		level2.gameObject.SetActive(false);
		bg.gameObject.SetActive(false);
		bar.gameObject.SetActive(false);
	}
}
