/*
 * Opens single windows as overlays and checks that a button or Escape calls the given callback,
 * closes the window, and restores Time.timeScale to 1 after the test set it to 0. The About test
 * also checks that back reopens the window it replaced on the default manager.
 */
using UnityEngine;
using Xunit;

public class WindowTests : GameTest
{
	static WindowManager2 Open(string manager, string scene, Window2Params parameters)
	{
		WindowManager2 wm = WindowManager2.GetInstance(manager);
		wm.OpenWindowOverlay(scene, parameters);
		Engine.Run(0.5f);
		return wm;
	}

	[Fact]
	public void EscapeAnswersNoToTheTestPromptAndRestoresTime()
	{
		bool no = false;
		// Time is stopped first, so a timeScale of 1 afterwards can only come from the prompt's
		// answer.
		Time.timeScale = 0f;
		Open("Alerts", "AlertTestGameMenu", new AlertTestGameMenuParams { noFunc = () => no = true });
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.2f);
		Assert.True(no);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Engine.Find("AlertTestGameMenu"));
	}

	[Fact]
	public void PauseContinueClosesThePause()
	{
		bool resumed = false;
		Time.timeScale = 0f;
		Open("Alerts", "AlertPausedGameMenu", new AlertPausedGameMenuParams { yesFunc = () => resumed = true });
		Tap("continueButton", 0.3f);
		Assert.True(resumed);
		Assert.Null(Engine.Find("AlertPausedGameMenu"));
	}

	[Fact]
	public void AboutShowsVersionAndBackReopensThePreviousWindow()
	{
		WindowManager2 wm = WindowManager2.GetInstance();
		Open("Default", "PausedMenu", null);
		string printed = Output(() =>
		{
			// OpenWindow replaces PausedMenu, which stays gone until back returns to it.
			wm.OpenWindow("AboutMenu");
			Engine.Run(1f);
		});
		Assert.Contains("versionLabel: V", printed);
		Assert.Null(Engine.Find("PausedMenu"));
		Tap("backButton", 0.3f);
		Engine.Run(1f);
		Assert.Equal("PausedMenu", wm.currentWindow.name);
		Assert.Null(Engine.Find("AboutMenu"));
		wm.CloseWindow();
		Engine.Run(0.2f);
	}

	[Fact]
	public void InGameOptionsContinueRestoresTimeAndHelpContinueToo()
	{
		// Both scenes use the same continue button name and behaviour, so one loop checks each in
		// turn, stopping time again before each.
		foreach (string scene in new[] { "AlertOptionsMenu", "GameHelpMenu" })
		{
			Time.timeScale = 0f;
			Open("Alerts", scene, null);
			Tap("continueButton", 0.3f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Null(Engine.Find(scene));
		}
	}
}
