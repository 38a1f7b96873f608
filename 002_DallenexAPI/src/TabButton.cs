/*
 * Swaps a tab between its selected look, which shows disabledText, hides mainText and turns off
 * inputElement's collider, and its normal look, which reverses all three changes.
 */
using UnityEngine;

public class TabButton : DefaultButton
{
	public tk2dTextMesh disabledText;

	public void OnSelected()
	{
		this.disabledText.gameObject.SetActive(true);
		this.mainText.gameObject.SetActive(false);
		this.inputElement.collider.enabled = false;
	}

	public void OnDeselected()
	{
		this.disabledText.gameObject.SetActive(false);
		this.mainText.gameObject.SetActive(true);
		this.inputElement.collider.enabled = true;
	}
}
