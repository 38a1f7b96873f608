/*
 * Checks that input reaches only the window on top. An alert over the main menu, the account
 * overlay, and an options window above the menu each take Return or Escape without acting on what
 * lies beneath. The two overlay tests point BACKEND_DATA at a new temporary folder so each runs
 * with its own backend data. The layout test changes SCREEN_SIZE mid-test and clears it in a
 * finally block so other tests keep the default size.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Keys reach the top window only, from its first highlight; the overlay by keys; the layout at two screen sizes.</summary>
public class TopWindowTests : GameTest
{
	[Fact]
	public void ReturnOnAnAlertOverTheMainMenuActsInTheAlertOnly()
	{
		bool ok = false;
		Boot();
		// OpenWindowOverlay leaves the main menu underneath, which is why it must still be current
		// after Return acts on the alert.
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams { text = "hello", buttonConfig = AlertMenuButtonConfig.OK, okFunc = () => ok = true });
		Engine.Run(0.5f);
		Keys(KeyCode.Return);
		Assert.True(ok);
		Assert.IsType<MainMenu>(WindowManager2.GetInstance().currentWindow);
	}

	[Fact]
	public void AnOkAlertHighlightsOk()
	{
		bool ok = false;
		// Without Boot the alert opens on its own, and a single Return must still trigger OK, so
		// OK has to be the first highlight.
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams { text = "hello", buttonConfig = AlertMenuButtonConfig.OK, okFunc = () => ok = true });
		Engine.Run(0.5f);
		Keys(KeyCode.Return);
		Assert.True(ok);
	}

	[Fact]
	public void EscapeOnTheOverlayClosesTheOverlayOnly()
	{
		Environment.SetEnvironmentVariable("BACKEND_DATA", Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid()));
		OverlayTests.Open();
		// Escape must close only the overlay and never reach the quit path behind the menu.
		Assert.DoesNotContain("Application.Quit", Keys(KeyCode.Escape));
		Engine.Run(1f);
		Assert.False(DallenexOverlay.IsOpen());
		Assert.IsType<MainMenu>(WindowManager2.GetInstance().currentWindow);
	}

	[Fact]
	public void EscapeHeldForASecondGoesBackOneWindowOnly()
	{
		Boot();
		Tap("optionsButton", 1.5f);
		Assert.IsType<OptionsSmallMenu>(WindowManager2.GetInstance().currentWindow);
		string printed = Output(() =>
		{
			// Thirty frames with Escape pressed stand for a held key. Even so, it must step back
			// exactly one window, from options to the main menu, and never quit.
			for (int i = 0; i < 30; i++) { Input.PressKey(KeyCode.Escape); Engine.Step(); }
			Engine.Run(1f);
		});
		Assert.DoesNotContain("Application.Quit", printed);
		Assert.IsType<MainMenu>(WindowManager2.GetInstance().currentWindow);
	}

	[Fact]
	public void RegistersLogsOutAndLogsInThroughTheOverlayByKeys()
	{
		Environment.SetEnvironmentVariable("BACKEND_DATA", Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid()));
		DallenexOverlay overlay = OverlayTests.Open();
		// Welcome: Register; then each field, Opt-in and Register.
		Keys(KeyCode.RightArrow, KeyCode.Return, KeyCode.Return, "eve", KeyCode.DownArrow, KeyCode.Return, "eve@example.com",
			KeyCode.DownArrow, KeyCode.Return, "secret", KeyCode.DownArrow, KeyCode.Return, "20", KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		// Registering also logs the user in, so the account state can be checked straight after
		// the last Return.
		Assert.True(DallenexAPI.DallenexClientAPI.instance.isLoggedIn);
		// The menu column, down to Account; Log out; Welcome: Log in; username, password, Log in.
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.Return);
		Assert.False(DallenexAPI.DallenexClientAPI.instance.isLoggedIn);
		Keys(KeyCode.Return, KeyCode.Return, "eve", KeyCode.DownArrow, KeyCode.Return, "secret", KeyCode.DownArrow, KeyCode.Return);
		Assert.True(DallenexAPI.DallenexClientAPI.instance.isLoggedIn);
		// After logging in again, the overlay shows the game's own view rather than the welcome
		// view.
		Assert.IsType<DallenexOverlayBattleMonkeysView>(overlay.GetCurrentView());
	}

	[Fact]
	public void AchievementsPartsKeepToTheirAnchorsAtTwoScreenSizes()
	{
		Boot();
		Tap("achievementsButton");
		Transform list = Engine.Find("listButton").transform, back = Engine.Find("backButton").transform;
		// At the default screen size the list button sits at x 98.4. At 800x600 it must move to
		// 76.
		Assert.Equal(98.4, list.position.x, 0.01);
		Assert.Equal(-3, list.position.y, 0.01);
		try
		{
			Environment.SetEnvironmentVariable("SCREEN_SIZE", "800x600");
			// A short run lets the layout react to the new size before the positions are read
			// again.
			Engine.Run(0.1f);
			Assert.Equal(76, list.position.x, 0.01);
			Assert.Equal(4, back.position.x, 0.01);
		}
		finally
		{
			Environment.SetEnvironmentVariable("SCREEN_SIZE", null);
		}
	}
}
