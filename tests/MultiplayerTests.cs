using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
    public MultiplayerTests()
    {
        Backend.Start();
        new GameObject("camera").AddComponent<CameraInputHandler>();
        bool updated = false;
        System.Action done = () => updated = true;
        GameSettings.gameSettingsUpdated += done;
        GameSettings.Init();
        for (int i = 0; i < 300 && !updated; i++) Engine.Run(0.1f);
        GameSettings.gameSettingsUpdated -= done;
    }

    static MultiplayerMenu OpenMultiplayerMenu()
    {
        WindowManager2.GetInstance().OpenWindow("MultiplayerMenu");
        Engine.Run(1f);
        return Engine.Find("MultiplayerMenu").GetComponent<MultiplayerMenu>();
    }

    [Fact]
    public void GuestWithEnergyPlaysATournamentAgainstComputerPlayers()
    {
        PlayerProfile.GetInstance().energy.SetAmount(3, true);
        Input.Tap(OpenMultiplayerMenu().guestButton.gameObject);
        Engine.Run(8f);
        GameScene game = GameScene.GetInstance();
        Assert.Equal(GameState.PLAY, game.state);
        Assert.Equal(4, game.playerManager.playerList.Count);
        Assert.True(GamePlayer.me.isGuest);
    }
}
