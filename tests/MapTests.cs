/*
 * Checks the world map and the level-select panel: tile colours, counters and scroll for saved
 * progress, which panel each chosen level opens, and the share text built in the system UI
 * language.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    static Color ColorOf(int tile) =>
        Host.Objects.Select(o => o.GetComponent<CasillaMapa>()).First(c => c != null && c.numCasilla == tile).GetComponent<Image>().color;

    [Fact]
    public void MapShowsTheWorldReachedProgressStarsAndScroll()
    {
        // Levels 1 to 30 are saved as 4, level 31 as 1 and Mundo as 2, so all of world 1 is done
        // and level 31 is the open level of world 2.
        var saved = Enumerable.Range(1, 30).Select(n => (n.ToString(), 4)).Append(("31", 1)).Append(("Mundo", 2)).ToArray();
        using var game = new Game(saved);
        // startMapa is called directly, not through the player. The blue background shows at once,
        // while the map scene loads only during the 0.1 s wait, ceil(0.1 / 0.02) = 5 frames.
        Host.Run(() => Game.Get<MenuManager>().startMapa());
        Assert.True(Game.Shown("fondoAzul"));
        Assert.False(Game.Shown("fondoVerde"));
        game.Do("wait 0.1");
        Assert.Equal("Mapa", Host.Scene);
        Assert.Equal(120, Host.Objects.Count(o => o.GetComponent<CasillaMapa>() != null));
        // Tiles 1 and 31 share one done shade in different hues, and tile 32, not yet reached,
        // gets a lighter one.
        Assert.Equal(new Color(0f, 0.4f, 0.32f).ToString(), ColorOf(1).ToString());
        Assert.Equal(new Color(0f, 0.33f, 0.62f).ToString(), ColorOf(31).ToString());
        Assert.Equal(new Color(0.23f, 0.79f, 0.92f).ToString(), ColorOf(32).ToString());
        Assert.Equal("90", Game.Text("tmon1"));
        Assert.Equal("0", Game.Text("tmon2"));
        Assert.False(Game.Shown("mon1"));
        Assert.True(Game.Shown("mon2"));
        Assert.False(Game.Shown("next1"));
        Assert.Equal(49f, Game.Find("scroll").GetComponent<RectTransform>().anchoredPosition.y);
        game.Do("key escape");
        Assert.Equal("MenuInicial", Host.Scene);
    }

    [Fact]
    public void ChoosingALevelGivesTheTutorialNothingItsResultOrTheGame()
    {
        // Level 3 has result 3 with 12 moves and 20 seconds; level 5 has no saved key, so choosing
        // it opens no select panel, and level 1 opens the tutorial instead.
        using var game = new Game(("3", 3), ("m3", 12), ("t3", 20));
        game.Do("press MenuManager startMapa", "press MapManager changeToScene 1");
        Assert.True(Game.Shown("cameraTutorial"));
        game.Do("press MapManager changeToScene 5");
        Assert.False(Game.Shown("cameraSelect"));
        game.Do("press MapManager changeToScene 3");
        Assert.True(Game.Shown("cameraSelect"));
        Assert.Equal(new[] { "3", "12", "20s" }, new[] { "numPantalla", "movs1", "time1" }.Select(Game.Text));
        // A saved result of 3 is expected to light the second star but not the third.
        Assert.True(Game.Shown("estrella2"));
        Assert.False(Game.Shown("estrella3"));
        game.Do("press MapManager changeToMap");
        Assert.False(Game.Shown("cameraSelect"));
        game.Do("press MapManager start 1");
        Assert.Equal("GameScene", Host.Scene);
        Assert.Equal("Level: 1", Game.Header);
    }

    [Fact]
    public void ShareSendsTheLevelAndBestTimeInTheSystemLanguage()
    {
        using var game = new Game(("3", 2), ("t3", 20));
        game.Do("press MenuManager startMapa", "press MapManager changeToScene 3", "press MapManager compartir");
        // The share is logged as one line, so both checks read the last log entry.
        Assert.Contains("EXTRA_TEXT = Just completed level 3 on KillBlocks in 20 seconds.", Host.Log.Last());
        Assert.StartsWith("startActivity: setAction ACTION_SEND | setType text/plain", Host.Log.Last());
        game.Do("press MapManager startGame");
        // The UI culture is switched to es-ES only around the in-game share and restored in
        // finally, so the rest of the run keeps its original culture even if the command fails.
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
            game.Do("press GameManager compartir");
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
        Assert.Contains("EXTRA_TEXT = Acabo de pasarme el nivel 3 de KillBlocks en 20 segundos.", Host.Log.Last());
    }
}
