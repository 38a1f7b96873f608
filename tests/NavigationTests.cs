using UnityEngine;
using Xunit;

/// <summary>Windows driven by keys alone, through their selectors' points.</summary>
public class NavigationTests : GameTest
{
	[Fact]
	public void QuitPromptAnswersNoByArrowAndReturn()
	{
		bool yes = false, no = false;
		WindowManager2 wm = WindowManager2.GetInstance("Alerts");
		wm.OpenWindowOverlay("AlertQuitGameMenu", new AlertQuitGameMenuParams { yesFunc = () => yes = true, noFunc = () => no = true });
		Engine.Run(0.5f);
		Keys(KeyCode.RightArrow, KeyCode.Return);
		Assert.True(no);
		Assert.False(yes);
		Assert.Null(Engine.Find("AlertQuitGameMenu"));
	}

	[Fact]
	public void MainMenuOpensOptionsAndTurnsSoundOffByKeys()
	{
		Boot();
		// From Single Player down the column to Options.
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		Engine.Run(1f);
		Assert.IsType<OptionsSmallMenu>(WindowManager2.GetInstance().currentWindow);
		Keys(KeyCode.RightArrow, KeyCode.Return);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("isSoundOn", 1));
		Keys(KeyCode.LeftArrow, KeyCode.Return);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn", 0));
	}

	[Fact]
	public void CustomiseTabsSwitchByKeys()
	{
		Boot();
		Tap("customiseButton", 3f);
		// From the first slot's arrows right to the item list; up from there reaches the tab not open, and Return opens it.
		Keys(KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.Return);
		Assert.True(Engine.Find("tabStateAnimations").activeSelf);
		Keys(KeyCode.UpArrow, KeyCode.Return);
		Assert.True(Engine.Find("tabStateClothing").activeSelf);
	}

	[Fact]
	public void DownFromBackReachesTheHeadArrowBelowIt()
	{
		Boot();
		Tap("customiseButton", 3f);
		System.Predicate<WearableItem> isHead = item => item.type == ItemType.HEAD;
		WearableItem head = Cave.GetInstance().GetCurrentMonkey().mainOutfit.GetAllWearableItems().Find(isHead);
		// Up from the head's left arrow to Back above it, down again, and Return steps the head piece.
		Keys(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Return);
		Assert.IsType<CustomiseMenu>(WindowManager2.GetInstance().currentWindow);
		Assert.NotEqual(head, Cave.GetInstance().GetCurrentMonkey().mainOutfit.GetAllWearableItems().Find(isHead));
	}

	[Fact]
	public void ReturnClosesTheNotEnoughCoinsAlertAndTheWindowBelowTakesKeysAgain()
	{
		Boot();
		Tap("rightSelectButton");
		Tap("unlockButton");
		Tap("coinButton");
		Keys(KeyCode.Return);
		Assert.Null(Engine.Find("AlertNotEnoughCoinsMenu"));
		// Down to Cancel closes the unlock window.
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Engine.Run(1f);
		Assert.Null(Engine.Find("ChoosePurchaseMenu"));
	}

	[Fact]
	public void ADanceIsBoughtByKeysFromItsListOnlyOnce()
	{
		Boot();
		Currency coins = PlayerProfile.GetInstance().coins;
		coins.SetAmount(300, true);
		Tap("customiseButton", 3f);
		// Back, right to the Dances tab and Return; up from its list to the Clothing tab, and down into the list again.
		Keys(KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.Return, KeyCode.UpArrow, KeyCode.DownArrow);
		Assert.Contains("titleLabel: JUNGLE DANCE", Keys(KeyCode.Return));
		// Return on its buy button and Yes on the confirm buy it; the buy button is then hidden, and Return on it opens no confirm.
		Keys(KeyCode.Return, KeyCode.LeftArrow, KeyCode.Return);
		Assert.Equal(150, coins.GetAmount());
		Keys(KeyCode.Return);
		Assert.Null(Engine.Find("ConfirmPurchaseMenu"));
		Assert.Equal(150, coins.GetAmount());
	}
}
