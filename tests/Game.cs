using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game started through the player, with saved progress when a test gives some.</summary>
sealed class Game : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
    public Player player;

    public Game(params (string key, int value)[] saved)
    {
        if (saved.Length > 0)
        {
            new Player(prefs);
            foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        }
        Restart();
    }

    public void Restart()
    {
        UnityEngine.Random.InitState(7);
        player = new Player(prefs);
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string reply = player.Execute(command);
            Assert.False(reply.StartsWith("no ") || reply.StartsWith("unknown"), reply);
        }
    }

    /// <summary>Follows a hint column: a code below 10 taps that piece button, any other the cell at row * 10 + column.</summary>
    public void Follow(string hint)
    {
        foreach (int code in hint.Split(',').Select(int.Parse))
            Do(code < 10 ? "tap FichaScript num=" + code : $"tap CasillaScript i={code / 10 - 1} j={code % 10 - 1}");
    }

    public static T Get<T>(params string[] filters) where T : MonoBehaviour => (T)Player.Newest(typeof(T).Name, filters);

    /// <summary>The newest living object of that name, shown or hidden.</summary>
    public static GameObject Find(string name) => Host.Objects.Last(o => o.name == name);

    public static bool Shown(string name) => Host.Objects.Any(o => o.name == name && o.activeInHierarchy);

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>()?.text ?? Find(name).GetComponent<TextMesh>().text;

    public static string Header => Get<Cabecera>().numFicha.GetComponent<TextMesh>().text;

    public static string LastBanner => Host.Log.Last(line => line is "banner shown" or "banner hidden");

    public static string[] Row(int row) => Enumerable.Range(0, 8).Select(c => EstadoJuego.estadoJuego.partidas[row, c]).ToArray();

    /// <summary>The board on screen, row by row as the level table writes it.</summary>
    public static string Board()
    {
        var cells = Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CasillaScript>()).Where(c => c != null).ToList();
        int n = (int)Math.Sqrt(cells.Count);
        return string.Join(",", cells.OrderBy(c => c.i * n + c.j).Select(c => c.estado));
    }

    /// <summary>The counts shown on piece buttons 0, 1 and 2.</summary>
    public static string Counts() => string.Join(",", Enumerable.Range(0, 3).Select(k => Get<FichaScript>("num=" + k).numFicha.GetComponent<TextMesh>().text));

    public void Dispose() => File.Delete(prefs);
}
