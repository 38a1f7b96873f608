/*
 * Loads settings and character bundles from the local backend, then taps the guest button on the
 * multiplayer menu with a given energy. With 3 energy, the guest is seated in a four-player game
 * alongside three bot players. With 0 energy, the not-enough-energy alert opens instead.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
    public MultiplayerTests()
    {
        LoadSettings(Backend.url + "settings");
        Jungle.GetInstance().CheckCharacterAssetBundles();
    }

    static void TapGuest(int energy)
    {
        PlayerProfile.GetInstance().energy.SetAmount(energy, true);
        WindowManager2.GetInstance().OpenWindow("MultiplayerMenu");
        Engine.Run(1f);
        Input.Tap(Engine.Find("MultiplayerMenu").GetComponent<MultiplayerMenu>().guestButton.gameObject);
        // Six seconds lets the guest be matched and the game scene fill its player list.
        Engine.Run(6f);
    }

    [Fact]
    public void GuestWithEnergyIsSeatedWithComputerPlayers()
    {
        TapGuest(3);
        List<GamePlayer> players = GameScene.GetInstance().playerManager.playerList;
        Assert.Equal(4, players.Count);
        Assert.True(GamePlayer.me.isGuest);
        Assert.Equal(3, players.FindAll(p => p.username.StartsWith("Bot")).Count);
        // Drops the game-server connection so the next test does not start connected.
        BMSmartFoxManager.GetInstance().Disconnect();
    }

    [Fact]
    public void GuestWithoutEnergyGetsTheAlert()
    {
        TapGuest(0);
        Assert.NotNull(Engine.Find("AlertNotEnoughEnergyMenu"));
    }
}
