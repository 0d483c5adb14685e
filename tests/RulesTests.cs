/*
 * Tests Partida directly, with no scene: refusing or applying a shape removal, the two board
 * searches, the stack limit when adding, and then a replay of every level table row through its
 * stored hint. Test parallelization is turned off for the whole assembly, because tests share
 * static state such as PlayerPrefs and EstadoJuego.estadoJuego.
 */
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules of Partida that every job rests on, and the level table it plays.</summary>
public class RulesTests
{
    /// <summary>
    /// The board size comes from the first dimension, so cells must be square. The first three
    /// tuples give the three shapes in order, so pieces needs at least three entries. counts has
    /// one slot per shape code 0 to 14, and a repeated shape keeps its last count.
    /// </summary>
    static Partida Board(int[,] cells, params (int shape, int count)[] pieces)
    {
        int[] counts = new int[15];
        foreach (var (shape, count) in pieces) counts[shape] = count;
        return new Partida(cells.GetLength(0), pieces[0].shape, pieces[1].shape, pieces[2].shape, cells, counts);
    }

    [Fact]
    public void ARemovalThatDoesNotFitIsRefusedAndChangesNothing()
    {
        // Shape 0 is a square reaching up and left from its anchor, so anchor (1,1) covers the
        // four top-left cells, while anchor (0,1) would reach row -1 and leave the board.
        var game = Board(new int[,] { { 1, 1, 0 }, { 1, 1, 0 }, { 0, 0, 0 } }, (0, 1), (1, 0), (3, 0));
        Assert.False(game.moverPieza(0, 1, 2));      // the square's anchor on an empty cell
        Assert.False(game.moverPieza(1, 1, 1));      // a shape with no pieces left
        Assert.False(game.moverPieza(0, 0, 1));      // a footprint that leaves the board
        // Cast<int> flattens row by row, so this shows that the three refused calls left every
        // cell and the count untouched.
        Assert.Equal(new[] { 1, 1, 0, 1, 1, 0, 0, 0, 0 }, game.getMatriz().Cast<int>());
        Assert.Equal(1, game.getCantInt(0));
        Assert.True(game.moverPieza(0, 1, 1));
        Assert.All(game.getMatriz().Cast<int>(), c => Assert.Equal(0, c));
        Assert.Equal(0, game.getCantInt(0));
    }

    [Fact]
    public void BuscarFalloFindsACellThatNoShapeCanClear()
    {
        // Only the square has pieces here. An isolated 1 at (2,2) fits in no 2x2 block, and that
        // alone turns the result from true to false.
        var clearable = Board(new int[,] { { 1, 1, 0 }, { 1, 1, 0 }, { 0, 0, 0 } }, (0, 1), (1, 0), (3, 0));
        Assert.True(clearable.buscarFallo());
        var stuck = Board(new int[,] { { 1, 1, 0 }, { 1, 1, 0 }, { 0, 0, 1 } }, (0, 1), (1, 0), (3, 0));
        Assert.False(stuck.buscarFallo());
    }

    [Fact]
    public void BuscarFinalTellsWhetherAnyPieceCanStillBeTakenAndLeavesTheBoard()
    {
        // The square still fits because each covered cell is at least 1. Checking the matrix and
        // count afterwards shows that the search tries the removal without keeping it.
        var open = Board(new int[,] { { 2, 1, 0 }, { 1, 1, 0 }, { 0, 0, 0 } }, (0, 1), (1, 0), (3, 0));
        Assert.False(open.buscarFinal());
        Assert.Equal(new[] { 2, 1, 0, 1, 1, 0, 0, 0, 0 }, open.getMatriz().Cast<int>());
        Assert.Equal(1, open.getCantInt(0));
        var over = Board(new int[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 0 } }, (0, 1), (1, 0), (3, 0));
        Assert.True(over.buscarFinal());
    }

    [Fact]
    public void NoCellIsStackedPastFour()
    {
        // Adding the square at anchor (1,1) raises all four cells. One cell already at 4 blocks
        // the whole add and the count, while from 3 the cells become 4,1,1,1 and shape 0 gets one
        // piece.
        var game = Board(new int[,] { { 4, 0 }, { 0, 0 } }, (0, 0), (1, 0), (3, 0));
        game.anyadirCrear(0, 1, 1);
        Assert.Equal(new[] { 4, 0, 0, 0 }, game.getMatriz().Cast<int>());
        Assert.Equal(0, game.getCantInt(0));
        var free = Board(new int[,] { { 3, 0 }, { 0, 0 } }, (0, 0), (1, 0), (3, 0));
        free.anyadirCrear(0, 1, 1);
        Assert.Equal(new[] { 4, 1, 1, 1 }, free.getMatriz().Cast<int>());
        Assert.Equal(1, free.getCantInt(0));
    }
}

public class LevelTableTests
{
    /// <summary>
    /// Maps each of the 15 shape codes to a group; a row's three shapes must come from three
    /// different groups.
    /// </summary>
    static readonly int[] Families = { 0, 1, 1, 2, 2, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5 };

    [Fact]
    public void EveryRowIsClearedByItsHintAndSizesFollowWorldsAndPacks()
    {
        string[,] rows = EstadoJuego.estadoJuego.partidas;
        Assert.Equal(440, rows.GetLength(0));
        for (int r = 0; r < 440; r++)
        {
            // The first 120 rows hold 30 per size, 5 to 8, and the rest cycle sizes in blocks of
            // 40. For example, r=130 gives 5, r=165 gives 6, and r=280 gives (160/40)%4=0, so size
            // 5.
            int size = r < 120 ? 5 + r / 30 : 5 + (r - 120) / 40 % 4;
            int[] cells = rows[r, 0].Split(',').Select(int.Parse).ToArray();
            Assert.Equal(size * size, cells.Length);
            Assert.All(cells, c => Assert.InRange(c, 0, 4));
            int[,] board = new int[size, size];
            for (int k = 0; k < cells.Length; k++) board[k / size, k % size] = cells[k];
            // Columns 1, 3 and 5 hold the shape codes and columns 2, 4 and 6 their counts, with
            // column 0 holding the cells row by row.
            int[] shapes = { int.Parse(rows[r, 1]), int.Parse(rows[r, 3]), int.Parse(rows[r, 5]) };
            Assert.Equal(3, shapes.Select(s => Families[s]).Distinct().Count());
            int[] counts = new int[15];
            for (int k = 0; k < 3; k++) counts[shapes[k]] = int.Parse(rows[r, 2 + 2 * k]);
            Assert.All(shapes, s => Assert.True(counts[s] >= 1));
            // The total piece count depends only on size: 10, 14, 18 or 22 for sizes 5 to 8.
            Assert.Equal(new[] { 10, 14, 18, 22 }[size - 5], counts.Sum());
            var game = new Partida(size, shapes[0], shapes[1], shapes[2], board, counts);
            int selected = shapes[0];
            // Codes below 10 select shapes[code]. Any other code removes the selected shape at
            // tens-1, units-1, so 23 calls moverPieza(selected, 1, 2).
            foreach (int code in rows[r, 7].Split(',').Select(int.Parse))
            {
                if (code < 10) selected = shapes[code];
                else Assert.True(game.moverPieza(selected, code / 10 - 1, code % 10 - 1), $"row {r}, code {code}");
            }
            // A correct hint must empty every cell and use up every piece.
            Assert.All(game.getMatriz().Cast<int>(), c => Assert.Equal(0, c));
            Assert.Equal(0, game.getCantPiezas());
        }
    }
}
