/*
 * Boots the game, opens the old-version notice with a message, and checks that the printed output
 * shows that message in capitals. Tapping OK closes the notice and shows the loading screen; a few
 * seconds later a new cave instance exists and the main menu is the current window.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs checked from the start that had no test of their own.</summary>
public class FlowTests : GameTest
{
    [Fact]
    public void OldVersionNoticeShowsItsMessageAndOkGoesToTheCave()
    {
        Boot();
        string shown = Output(() =>
        {
            WindowManager2.GetInstance().OpenWindow("OldVersionMenu", new OldVersionMenuParams { message = "Please update" });
            Engine.Run(1);
        });
        Assert.Contains("PLEASE UPDATE", shown);
        Cave before = Cave.GetInstance();
        Input.Tap(Engine.Find("OldVersionMenu").GetComponent<OldVersionMenu>().okButton.gameObject);
        Engine.Run(0.2f);
        Assert.Null(Engine.Find("OldVersionMenu"));
        Assert.NotNull(Engine.Find("Loading"));
        Engine.Run(3f);
        // NotSame proves the cave was rebuilt, not kept from before the notice.
        Assert.NotSame(before, Cave.GetInstance());
        Assert.IsType<MainMenu>(WindowManager2.GetInstance().currentWindow);
    }
}
