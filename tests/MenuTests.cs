/*
 * Starts the game from seeded saved integers through the Game harness and checks the start menu
 * against the scene name and event log that Host records: which track plays, which products the
 * store list holds, whether the ad banner shows, and how the credits panel and quit behave. Each
 * test disposes its Game through using, and the saved Musica and REMOVE_ADS keys decide the music
 * and banner state on start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// This is an expression property, so it looks the object up again on each access and still
    /// finds the current music source after a Restart.
    /// </summary>
    static AudioSource Musica => Game.Find("Musica").GetComponent<AudioSource>();

    [Fact]
    public void MenuPlaysATrackReadsTheStoreAndShowsTheBanner()
    {
        // With no seeded keys, music starts on and ads are not removed, so the banner is expected.
        using var game = new Game();
        Assert.Equal("MenuInicial", Host.Scene);
        Assert.True(Musica.isPlaying);
        Assert.Equal("audioValencia", Musica.clip.name);
        // Assert.Equal compares the sequences in order, so the product IDs must come back in
        // exactly this order.
        Assert.Equal(new[] { "coins_10", "remove_ads", "pack_chalenges_1" },
            EstadoJuego.estadoJuego.managerIAP.aPurchaseList.Select(p => p.productID));
        Assert.Equal("banner shown", Game.LastBanner);
        Assert.Equal("Music on", Game.Text("textoMusica"));
        // Going to the map and escaping back must bring the banner back while logging exactly one
        // destroy, since Assert.Single with a value requires a single matching entry.
        game.Do("press MenuManager startMapa", "key escape");
        Assert.Equal("banner shown", Game.LastBanner);
        Assert.Single(Host.Log, "banner destroyed");
    }

    [Fact]
    public void MenuKeepsMusicOffAndAdsRemovedAsSaved()
    {
        // Each tuple seeds one saved integer before start: Musica 1 gives music off, and
        // REMOVE_ADS 1 keeps the banner hidden.
        using var game = new Game(("Musica", 1), ("REMOVE_ADS", 1));
        Assert.False(Musica.isPlaying);
        Assert.Equal("Music off", Game.Text("textoMusica"));
        Assert.Equal("banner hidden", Game.LastBanner);
    }

    [Fact]
    public void MusicSwitchFlipsAndSurvivesARestart()
    {
        using var game = new Game();
        game.Do("press MenuManager onMusicaPulsada");
        Assert.Equal("Music off", Game.Text("textoMusica"));
        Assert.False(Musica.isPlaying);
        // Restart rebuilds from saved state, so the off setting passes only if the switch wrote it
        // to the saved keys.
        game.Restart();
        Assert.Equal("Music off", Game.Text("textoMusica"));
        Assert.False(Musica.isPlaying);
        game.Do("press MenuManager onMusicaPulsada");
        Assert.Equal("Music on", Game.Text("textoMusica"));
        Assert.True(Musica.isPlaying);
    }

    [Fact]
    public void CreditsOpenWithoutTheBannerAndCloseByBackOrButton()
    {
        using var game = new Game();
        game.Do("press MenuManager startCredits");
        Assert.True(Game.Shown("cameraCredits"));
        Assert.Equal("banner hidden", Game.LastBanner);
        // Escape closes the credits just as the closeCredits press does below.
        game.Do("key escape");
        Assert.False(Game.Shown("cameraCredits"));
        game.Do("press MenuManager startCredits", "press MenuManager closeCredits");
        Assert.False(Game.Shown("cameraCredits"));
    }

    [Fact]
    public void QuitEndsThePlayer()
    {
        using var game = new Game();
        game.Do("press MenuManager cerrarJuego");
        Assert.True(game.player.Finished);
    }

    [Fact]
    public void RemovedAdsShowNoInterstitialAfterAFifthLevelNorBeforeAChallenge()
    {
        // With REMOVE_ADS set, no interstitial may appear, whether after a fifth level or before a
        // challenge.
        using var game = new Game(("REMOVE_ADS", 1), ("5", 1));
        game.Do("press MenuManager startMapa", "press MapManager changeToScene 5");
        // The move string comes from column 7 of level table row 4, the column LevelTableTests
        // replays as a hint.
        game.Follow(Game.Row(4)[7]);
        game.Do("wait 1", "press GameManager changeToMap", "key escape", "press MenuManager startChallenges",
            "press SpecialManager changeToScene 1");
        Assert.Equal("GameScene", Host.Scene);
        Assert.DoesNotContain("interstitial shown", Host.Log);
    }
}
