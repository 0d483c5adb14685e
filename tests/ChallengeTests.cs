/*
 * Drives the challenge screens through the command player. It checks which challenge packs are
 * shown, how pack tiles are shaded, and how puzzles at level-table rows 120 and 121 are won by
 * following their hint columns. It also checks the ce PlayerPrefs strings each win writes, and the
 * saved times shown on size challenges.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests
{
    /// <summary>
    /// Colours are compared through the stub's two-decimal RGB text, so two shades match when each
    /// channel rounds to the same hundredth.
    /// </summary>
    static string Shade(int tile) => Game.Find("Ch" + tile).GetComponent<Image>().color.ToString();

    [Fact]
    public void PacksShowByWorldAndAWinOpensTheNextPuzzle()
    {
        using var game = new Game();
        game.Do("press MenuManager startChallenges");
        Assert.True(Game.Shown("chalen1"));
        Assert.False(Game.Shown("chalen2"));
        Assert.False(Game.Shown("chalen5"));
        game.Do("press SpecialManager ChangeLevel 1", "wait 1");
        // Before any win, tile 1 of the chosen pack is the dark shade and tile 2 the light one;
        // after row 120 is won the two are expected to swap.
        Assert.Equal(new Color(0f, 0.4f, 0.32f).ToString(), Shade(1));
        Assert.Equal(new Color(0.23f, 0.84f, 0.58f).ToString(), Shade(2));
        Assert.Equal(87.4f, Game.Find("I2").GetComponent<RectTransform>().sizeDelta.x);
        game.Do("press SpecialManager changeToScene 2");
        Assert.Equal("ChallengeScene", Host.Scene);

        game.Do("press SpecialManager changeToScene 1");
        Assert.Equal("GameScene", Host.Scene);
        Assert.Contains("interstitial shown", Host.Log);
        Assert.Equal("Challenges", Game.Header);
        // The first challenge puzzle opened is table row 120, and its hint is column 7 of that
        // row.
        Assert.Equal(Game.Row(120)[0], Game.Board());
        game.Follow(Game.Row(120)[7]);
        Assert.Equal("ChallengeScene", Host.Scene);
        Assert.Equal(("0", "-2"), (PlayerPrefs.GetString("ce50", null), PlayerPrefs.GetString("ce51", null)));
        game.Do("wait 1");
        Assert.Equal(new Color(0.23f, 0.84f, 0.58f).ToString(), Shade(1));
        Assert.Equal(new Color(0f, 0.4f, 0.32f).ToString(), Shade(2));

        // Solving row 121 after spending a hint is expected to turn ce51 from "-2" into "--",
        // unlike the hint-free win of row 120.
        game.Do("press SpecialManager changeToScene 2", "tap BotonPista", "press GameManager useHelp");
        game.Follow(Game.Row(121)[7]);
        Assert.Equal("ChallengeScene", Host.Scene);
        Assert.Equal("--", PlayerPrefs.GetString("ce51", null));

        // Winning row 120 a second time leaves ce50 unchanged at "0".
        game.Do("press SpecialManager ChangeLevel 1", "wait 1", "press SpecialManager changeToScene 1", "wait 2");
        game.Follow(Game.Row(120)[7]);
        Assert.Equal("0", PlayerPrefs.GetString("ce50", null));
    }

    [Fact]
    public void SizeChallengesShowSavedTimesAndStartTheirBoard()
    {
        // 75 seconds saved under challenge3 should show as 1:15 (75 = 60 + 15); challenge1 has no
        // saved time and shows --:--.
        using var game = new Game(("challenge3", 75));
        game.Do("press MenuManager startChallenges");
        Assert.Equal("1:15", Game.Get<BotonChallenges>("numChallenge=3").GetComponent<Text>().text);
        Assert.Equal("--:--", Game.Get<BotonChallenges>("numChallenge=1").GetComponent<Text>().text);
        game.Do("press ChallengesManager changeToChallenge 4");
        Assert.Equal("GameScene", Host.Scene);
        // Challenge 4 is expected to open table row 4, the same row Level(5) plays in LevelTests.
        Assert.Equal(Game.Row(4)[0], Game.Board());
    }
}
