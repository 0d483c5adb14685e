// The start of the player: `dotnet run --project player [prefs file]`, then one command a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Echo = Console.WriteLine;
        Player player = new Player(args.Length > 0 ? args[0] : "player.prefs.json");
        Console.WriteLine("scene: " + Host.Scene);
        int loaded = Host.ScenesLoaded;
        string line;
        while (!player.Finished && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            string reply = player.Execute(line);
            if (reply != "") Console.WriteLine(reply);
            if (Host.ScenesLoaded != loaded) Console.WriteLine("scene: " + Host.Scene);
            loaded = Host.ScenesLoaded;
        }
    }
}
