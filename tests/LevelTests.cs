/*
 * Plays single levels through the command player. Each test saves some progress, enters GameScene
 * from the map, and taps cells and piece buttons by hand or by a row's hint column. It then checks
 * the board, piece counts, hint stock, saved results and scene changes. Boards and hints come from
 * the level table through Game.Row, so the expectations follow whatever the table holds rather
 * than fixed boards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Adds the level's own key and key "2", both set to 1, to any pairs given, then opens the map
    /// and picks the level. Random is seeded to 7 by Game.Restart, so every test starts the same
    /// GameScene.
    /// </summary>
    static Game Level(int level, params (string, int)[] saved)
    {
        var game = new Game(saved.Append((level.ToString(), 1)).Append(("2", 1)).ToArray());
        game.Do("press MenuManager startMapa", "press MapManager changeToScene " + level);
        Assert.Equal("GameScene", Host.Scene);
        return game;
    }

    /// <summary>
    /// -1 stands for a key that was never saved, so it can't be confused with a stored 0.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key, -1);

    [Fact]
    public void ALevelShowsItsBoardAndATapTakesOnePieceOrFails()
    {
        using var game = Level(1);
        string[] row = Game.Row(0);
        Assert.Equal("Level: 1", Game.Header);
        Assert.Equal(new Color(0, 0.64f, 0.41f).ToString(), Game.Get<Cabecera>().numFicha.GetComponent<TextMesh>().color.ToString());
        Assert.Equal(row[0], Game.Board());
        // Columns 2, 4 and 6 of a row are expected to be the counts on piece buttons 0, 1 and 2,
        // and column 1 plus one the piece number of button 0.
        Assert.Equal($"{row[2]},{row[4]},{row[6]}", Game.Counts());
        Assert.Equal(int.Parse(row[1]) + 1, Game.Get<FichaScript>("num=0").numPieza);

        // Cell (0,0) is expected to refuse the current piece: the fail clip is played and the
        // board stays as it was.
        game.Do("tap CasillaScript i=0 j=0");
        Assert.Equal("audioFail", Game.Get<GridScript>().GetComponent<AudioSource>().clip.name);
        Assert.Equal(row[0], Game.Board());

        game.Do("tap CasillaScript i=2 j=2");
        int[] before = row[0].Split(',').Select(int.Parse).ToArray(), after = Game.Board().Split(',').Select(int.Parse).ToArray();
        // Level 1 has 25 cells, a 5×5 board, so cell (2,2) is index 2·5+2 = 12. The cells that
        // drop by one are 6, 7, 11 and 12, that is (1,1), (1,2), (2,1) and (2,2), and button 0's
        // count falls by one.
        Assert.Equal(new[] { 6, 7, 11, 12 }, Enumerable.Range(0, 25).Where(k => before[k] != after[k]));
        Assert.All(new[] { 6, 7, 11, 12 }, k => Assert.Equal(before[k] - 1, after[k]));
        Assert.Equal($"{int.Parse(row[2]) - 1},{row[4]},{row[6]}", Game.Counts());
    }

    [Fact]
    public void UndoGoesBackAMoveAndResetToTheStart()
    {
        using var game = Level(1);
        game.Do("tap CasillaScript i=2 j=2");
        string afterFirst = Game.Board();
        game.Do("tap CasillaScript i=2 j=2");
        // The second tap must change the board again, so the undo below has a move to take back
        // rather than restoring the start.
        Assert.NotEqual(afterFirst, Game.Board());
        game.Do("tap BotonBack");
        Assert.Equal(afterFirst, Game.Board());
        game.Do("tap BotonReset");
        Assert.Equal(Game.Row(0)[0], Game.Board());
    }

    [Fact]
    public void AHintRestartsTheBoardAndLightsOneStepAtATime()
    {
        using var game = Level(1);
        game.Do("tap CasillaScript i=2 j=2", "tap BotonPista");
        Assert.True(Game.Shown("cameraPista"));
        // The panel shows 11 hints before use; after useHelp the saved Pistas count is 10, and the
        // board is back at its start with one step lit.
        Assert.Equal("11", Game.Text("numPistas"));
        game.Do("press GameManager cancelHelp", "tap BotonPista", "press GameManager useHelp");
        Assert.False(Game.Shown("cameraPista"));
        Assert.Equal(10, Pref("Pistas"));
        Assert.Equal(Game.Row(0)[0], Game.Board());
        Assert.Single(Host.Objects, o => o.GetComponent<Pista>()?.estado == 1);
        game.Do("tap CasillaScript i=2 j=2");                     // the lit step is button 0
        Assert.Equal(Game.Row(0)[0], Game.Board());
        // Choosing button 0 first makes the same cell tap count, so the refused tap above was off
        // the lit step.
        game.Do("tap FichaScript num=0", "tap CasillaScript i=2 j=2");
        Assert.NotEqual(Game.Row(0)[0], Game.Board());
    }

    [Fact]
    public void AHintedSolveEndsCleanlyAndTheBoardCanBePlayedAgain()
    {
        using var game = Level(1);
        game.Do("tap BotonPista", "press GameManager useHelp");
        game.Follow(Game.Row(0)[7]);
        game.Do("wait 1");
        Assert.True(Game.Shown("cameraWin"));
        // Host.Run writes any script exception to the log instead of failing the test, so the log
        // is searched for one here.
        Assert.DoesNotContain(Host.Log, line => line.Contains("Exception"));
        // After reset the solved board must accept moves again.
        game.Do("press GameManager reset", "tap CasillaScript i=2 j=2");
        Assert.NotEqual(Game.Row(0)[0], Game.Board());
    }

    [Fact]
    public void WithNoHintsLeftUsingOneDoesNothing()
    {
        // With Pistas saved as 0 the panel still opens and shows 0, but no Pista object is made.
        using var game = Level(1, ("Pistas", 0));
        game.Do("tap BotonPista", "press GameManager useHelp");
        Assert.True(Game.Shown("cameraPista"));
        Assert.Equal("0", Game.Text("numPistas"));
        Assert.DoesNotContain(Host.Objects, o => o.GetComponent<Pista>() != null);
    }

    [Fact]
    public void WinningSavesTheResultOpensTheNextLevelAndShowsAnInterstitialAfterAFifth()
    {
        using var game = Level(5);
        game.Follow(Game.Row(4)[7]);
        game.Do("wait 1");
        Assert.True(Game.Shown("cameraWin"));
        // Level 5 is table row 4. Its hinted solve is expected to save 10 moves and 0 seconds, 4
        // under key "5" and 1 under key "6". The win panel shows the same level, moves and time,
        // with the time as "0s".
        Assert.Equal((10, 0, 4, 1), (Pref("m5"), Pref("t5"), Pref("5"), Pref("6")));
        Assert.Equal(new[] { "5", "10", "0s" }, new[] { "numPantalla", "movs1", "time1" }.Select(Game.Text));
        game.Do("press GameManager reset");
        Assert.False(Game.Shown("cameraWin"));
        Assert.Equal(Game.Row(4)[0], Game.Board());
        game.Do("press GameManager changeToNext");
        Assert.Equal("Mapa", Host.Scene);
        Assert.Contains("interstitial shown", Host.Log);
    }

    [Fact]
    public void StarsFollowTheMovesAndTimeAndLevel29OpensWorld2()
    {
        using var game = Level(29);
        // The first solve replays the first three codes and undoes the last one, then replays all
        // codes except the second. It is expected to give 2 under key "29" and set Mundo to 2.
        var codes = Game.Row(28)[7].Split(',').ToList();
        Assert.True(int.Parse(codes[2]) > 10);                       // button 0 has two pieces to take
        game.Follow(string.Join(",", codes.Take(3)));
        game.Do("tap BotonBack");
        codes.RemoveAt(1);
        game.Follow(string.Join(",", codes));                        // one move more than the pieces
        Assert.Equal((2, 2), (Pref("29"), Pref("Mundo")));
        // Wait(60) runs ceil(60 / 0.02) = 3000 frames, so the replay after reset takes at least a
        // minute of game time and still gets 3.
        game.Do("press GameManager reset", "wait 60");
        game.Follow(Game.Row(28)[7]);                                // every move, but slowly
        Assert.Equal(3, Pref("29"));
    }

    [Fact]
    public void LeavingALevelAsksFirst()
    {
        using var game = Level(1);
        game.Do("tap BotonExitGame");
        Assert.True(Game.Shown("cameraExit"));
        game.Do("press GameManager CancelExit");
        Assert.False(Game.Shown("cameraExit"));
        // Escape opens the same exit panel as the exit button.
        game.Do("key escape");
        Assert.True(Game.Shown("cameraExit"));
        game.Do("press GameManager map");
        Assert.Equal("Mapa", Host.Scene);
    }

    [Fact]
    public void LeavingAChallengeOrTimeAttackReturnsToItsScene()
    {
        using var game = new Game();
        game.Do("press MenuManager startChallenges", "press SpecialManager changeToScene 1", "tap BotonExitGame");
        Assert.Equal("ChallengeScene", Host.Scene);
        game.Do("key escape", "press MenuManager startTimeAttack", "press TimeAttackManager startTimeAttack", "key escape");
        Assert.Equal("TimeAttackShop", Host.Scene);
    }

    [Fact]
    public void NextBoardStartsTheNextChallengePuzzle()
    {
        using var game = new Game();
        game.Do("press MenuManager startChallenges", "press SpecialManager changeToScene 1");
        // The first challenge board is table row 120, and the next board button moves on to row
        // 121.
        Assert.Equal(Game.Row(120)[0], Game.Board());
        game.Do("tap BotonNextScript");
        Assert.Equal("GameScene", Host.Scene);
        Assert.Equal(Game.Row(121)[0], Game.Board());
    }

    [Fact]
    public void ALevelOfEachWorldIsWonByItsHint()
    {
        // Levels 1, 31, 61 and 91 use rows 0, 30, 60 and 90. Each hinted solve must save 4 under
        // the level key. The using inside the loop disposes each Game, deleting its prefs file,
        // before the next level starts.
        foreach (int level in new[] { 1, 31, 61, 91 })
        {
            using var game = Level(level);
            Assert.Equal(Game.Row(level - 1)[0], Game.Board());
            game.Follow(Game.Row(level - 1)[7]);
            Assert.Equal(4, Pref(level.ToString()));
        }
    }
}
