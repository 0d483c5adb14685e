/*
 * Covers the time attack setup screen, where the player picks pieces and a colour, and a played
 * game that scores, gains waves and returns to the setup on losing. Picks are read from each
 * button's Animator Estado parameter, and the record is read from the setup screen's text once
 * PlayOut has waited for the return.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeAttackTests
{
    /// <summary>
    /// f plus a piece number is that piece's button; its bool Estado is true while the piece is
    /// picked.
    /// </summary>
    static bool Picked(int piece) => Game.Find("f" + piece).GetComponent<Animator>().GetBool("Estado");

    /// <summary>
    /// The colour button's integer Estado reads 2 for the chosen colour, 1 for an open one and 0
    /// for one not reached in this setup.
    /// </summary>
    static int Colour(int c) => Game.Find("c" + c).GetComponent<Animator>().GetInteger("Estado");

    /// <summary>Waits until the lost game has gone back to the setup.</summary>
    static void PlayOut(Game game)
    {
        // Waits up to 60 steps of wait 10 for the loss, then the assertion fails if the scene
        // never changed.
        for (int i = 0; i < 60 && Host.Scene == "GameScene"; i++) game.Do("wait 10");
        Assert.Equal("TimeAttackShop", Host.Scene);
    }

    [Fact]
    public void SetupPicksThreePiecesOnePerGroupAndAColourReached()
    {
        using var game = new Game(("RecordTA", 120), ("Mundo", 2));
        game.Do("press MenuManager startTimeAttack");
        Assert.Equal("Record: 120", Game.Text("record"));
        game.Do("press TimeAttackManager cancel");
        Assert.Equal("MenuInicial", Host.Scene);
        game.Do("press MenuManager startTimeAttack");
        // Only 1, 3 and 4 stay picked: 2 is refused alongside 1, and 6 comes after three picks.
        // They are saved below as 0, 2 and 3, one less than the button numbers.
        foreach (int piece in new[] { 1, 2, 3, 4, 6 }) game.Do("press TimeAttackManager onFichaPulsada " + piece);
        Assert.Equal(new[] { true, false, true, true, false }, new[] { 1, 2, 3, 4, 6 }.Select(Picked));
        // Pressing colour 3 leaves it at 0 while colour 1 becomes the chosen one.
        game.Do("press TimeAttackManager onColorPulsado 3", "press TimeAttackManager onColorPulsado 1");
        Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { 1, 2, 3, 4 }.Select(Colour));
        game.Do("press TimeAttackManager startTimeAttack");
        Assert.Equal("GameScene", Host.Scene);
        Assert.Equal((0, 2, 3), (PlayerPrefs.GetInt("Pieza1"), PlayerPrefs.GetInt("Pieza2"), PlayerPrefs.GetInt("Pieza3")));
        Assert.Equal(1, EstadoJuego.estadoJuego.color);
    }

    [Fact]
    public void TimeAttackScoresPiecesAddsWavesAndKeepsABeatenRecord()
    {
        using var game = new Game();
        game.Do("press MenuManager startTimeAttack", "press TimeAttackManager startTimeAttack");
        Assert.Equal(7, Game.Get<GridScript>().tamanyoTablero);
        Assert.False(Game.Shown("botonReset") || Game.Shown("botonUndo") || Game.Shown("botonPista"));
        Assert.Equal("Time Attack", Game.Header);
        // Tries up to three pieces, tapping each occupied cell until the score moves. ToList takes
        // the cells before the taps change their estado.
        for (int k = 0; k < 3 && Game.Text("puntos") == "0"; k++)
        {
            game.Do("tap FichaScript num=" + k);
            foreach (var cell in Host.Objects.Select(o => o.GetComponent<CasillaScript>()).Where(c => c != null && c.estado > 0).ToList())
                if (Game.Text("puntos") == "0") game.Do($"tap CasillaScript i={cell.i} j={cell.j}");
        }
        Assert.Equal("10", Game.Text("puntos"));
        // The sum of the cell values must rise over wait 5, which shows a wave was added.
        int before = Game.Board().Split(',').Sum(int.Parse);
        game.Do("wait 5");
        Assert.True(Game.Board().Split(',').Sum(int.Parse) > before);
        PlayOut(game);
        Assert.Equal("Record: 10", Game.Text("record"));
    }

    [Fact]
    public void LosingToAWaveKeepsABetterRecord()
    {
        // A lost game scoring less than the seeded 500 must leave the record unchanged.
        using var game = new Game(("RecordTA", 500));
        game.Do("press MenuManager startTimeAttack", "press TimeAttackManager startTimeAttack");
        PlayOut(game);
        Assert.Equal("Record: 500", Game.Text("record"));
    }
}
