/*
 * Each fact either boots the Cave or builds an alert, then acts through taps, raw touches or the
 * alert handler. It checks the printed output, or what the Cave and the alert objects hold
 * afterwards.
 */
using UnityEngine;
using Xunit;

/// <summary>The trophies' info, the customise slot arrows and tokens in server texts, as a player meets them.</summary>
public class CaveDetailsTests : GameTest
{
    [Fact]
    public void TappedTrophyShowsItsAchievementButADragShowsNone()
    {
        Boot();
        Tap("achievementsButton");
        string shown = Output(() => { Input.Tap(Engine.Find("trophy", 1)); Engine.Run(1f); });
        Assert.Contains("title: FIRST WIN", shown);
        Assert.Contains("WIN A BATTLE", shown);
        WindowManager2.GetInstance("Alerts").CloseWindow();
        Engine.Run(1f);

        // The finger goes down on a trophy and drags the view before it lifts.
        CameraInputHandler view = Engine.Find("dragCamera").GetComponent<CameraInputHandler>();
        Input.Tap(Engine.Find("trophy", 2));
        Engine.Step();
        // A press at (512, 384) and then a move to (900, 384), 388 px across, turn the trophy tap
        // into a drag.
        view.SendAction(InputElement.InputAction.DOWN, new TouchInput(view, 0, new Vector2(512, 384)));
        view.SendAction(InputElement.InputAction.MOVE, new TouchInput(view, 0, new Vector2(900, 384)));
        Engine.Run(1f);
        Assert.Null(Engine.Find("AchievementInfoMenu"));
    }

    [Fact]
    public void SlotArrowsChangeTheHeadPiece()
    {
        Boot();
        Tap("customiseButton", 2f);
        Tap("headRightButton");
        WearableItem first = Head();
        Tap("headRightButton");
        Assert.NotEqual(first, Head());
        Tap("headLeftButton");
        Assert.Equal(first, Head());
    }

    static WearableItem Head()
    {
        // List.Find gives null when no head piece is worn.
        return Cave.GetInstance().GetCurrentMonkey().mainOutfit.GetAllWearableItems().Find(item => item.type == ItemType.HEAD);
    }

    [Fact]
    public void ServerAlertTextsShowTheWalletsCoins()
    {
        PlayerProfile.GetInstance().coins.SetAmount(345, true);
        AlertDefinition alert = new AlertDefinition();
        alert.PopulateFromJSON(new JSONWrapper("{\"handler\": \"Internal\", \"title\": \"[Coins] coins\", \"body\": \"You have [Coins] coins\", \"buttons\": [{\"text\": \"Spend [Coins]\"}]}"));
        string shown = Output(() => { new AlertHandlerBattleMonkeys().HandleAlert(alert); Engine.Run(1f); });
        // The screen prints the body in capitals. The alert's own title and button text keep their
        // case, with the token replaced by 345.
        Assert.Contains("YOU HAVE 345", shown);
        Assert.Equal(("345 coins", "Spend 345"), (alert.title, alert.buttons[0].text));
    }
}
