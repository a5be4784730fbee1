/*
 * Walks the main menu's buttons without starting a game, then checks that OnStart loads the game
 * with the player in the Neutral stance and no tree planted yet.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensPanelsQuitsAndStartsTheGame()
    {
        Assert.Contains("selected: StartButton", Play.Start(game: false));
        var controls = Play.Run("click OnControls");
        Assert.Contains("Title: Controls", controls);
        Assert.Contains("selected: ControlsBackButton", controls);
        Assert.Contains("selected: StartButton", Play.Run("click OnBack"));
        Assert.Contains("selected: CreditsBackButton", Play.Run("click OnCredits"));
        Assert.Contains("Title: Main menu", Play.Run("click OnBack"));
        // An unknown command is answered on the screen rather than thrown.
        Assert.Contains("unknown command", Play.Run("jump"));
        Play.Run("click OnQuit");
        Assert.True(Application.quitRequested);
        var game = Play.Run("click OnStart");
        Assert.Contains("Player Player", game);
        Assert.Contains("CurrentItem: Neutral", game);
        Assert.DoesNotContain("Tree Planted", game);
    }
}
