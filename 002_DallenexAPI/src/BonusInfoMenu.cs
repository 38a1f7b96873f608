/*
 * Shows a bonus's title, description and preview tile, all taken from BonusInfoMenuParams. On
 * dismissal it records in PlayerPrefs that this bonus's hint was shown. Continue records only that
 * flag. "No more" also turns the global hintsOn setting to 0. Button releases and the
 * menu-selector ids "NoMore" and "Continue" both lead to the same two methods.
 */
using UnityEngine;
using System.Collections;

public class BonusInfoMenu : Window2 {

	//buttons
	public InputElement continueButton;
	public InputElement noMoreButton;
	public tk2dTextMesh titleLabel;
	public MultilineText descrLabel;
	public Tile previewTile;
	public MenuSelector menuSelector;

	BonusInfoMenuParams param;

    protected override void Enable()
	{
		continueButton.inputAction 			 += OnInputAction;
		noMoreButton.inputAction 	 += OnInputAction;

        menuSelector.onSelectMenuItem += OnSelectMenuItem;
    }
	
	protected override void Disable()
	{
		continueButton.inputAction     -= OnInputAction;
		noMoreButton.inputAction 	 -= OnInputAction;

        menuSelector.onSelectMenuItem -= OnSelectMenuItem;
    }

    void OnSelectMenuItem(string itemId)
    {
        switch (itemId)
        {
            case "NoMore":
                SelectNoMore();
                break;
            case "Continue":
                SelectContinue();
                break;
        }
    }
	
	void SelectNoMore()
	{
        // The key joins "shownHint" and the bonus id, so id 3 writes "shownHint3" = 1. Both
        // dismiss paths write it, so either one counts as shown.
        PlayerPrefs.SetInt("shownHint" + param.bonusInfo.id, 1);
        // This single global key is not tied to any bonus, so 0 here applies to every hint.
        PlayerPrefs.SetInt("hintsOn", 0);
        CloseSelf();
	}
	
	void SelectContinue()
	{
        PlayerPrefs.SetInt("shownHint" + param.bonusInfo.id, 1);
		CloseSelf();
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			if (target == continueButton)
			{
				SelectContinue();
			}
			else if (target == noMoreButton)
			{
				SelectNoMore();
			}
		}
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		// Both Select methods read param.bonusInfo without checks, so a dismissal before this line
		// runs would fail.
		param = (BonusInfoMenuParams) parameters;
		
		OnOpenComplete();

        // The title uses a two-colour gradient from the bonus's col1 and col2. Commit applies the
        // text and colour changes to the tk2d mesh.
        titleLabel.useGradient = true;
        titleLabel.color = param.bonusInfo.col1;
        titleLabel.color2 = param.bonusInfo.col2;
        titleLabel.text = param.bonusInfo.title.ToUpper();
		titleLabel.Commit();
		
		descrLabel.UpdateText(param.bonusInfo.description.ToUpper());
		
        previewTile.UpdateTile(param.bonusInfo);

        yield break;
	}
}
