using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

// Plays the started game in its own process, one typed command at a time.
sealed class Game : IDisposable
{
    readonly Process process;
    public readonly string opening;

    public Game(int seed)
    {
        var start = new ProcessStartInfo("dotnet", "example.dll " + seed) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
        process = Process.Start(start);
        opening = Read();
    }

    // The game from Play on, with a visitor waiting when asked for.
    public static Game InMainScene(int seed, bool visitor = true)
    {
        var game = new Game(seed);
        game.Do("press Play");
        if (visitor)
        {
            game.Do("wait 5");
        }
        return game;
    }

    // Sends one command and returns what the game printed up to its prompt.
    public string Do(string command)
    {
        process.StandardInput.WriteLine(command);
        return Read();
    }

    string Read()
    {
        var text = new StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && line != ">")
        {
            text.AppendLine(line);
        }
        return text.ToString();
    }

    public bool Exited() => process.WaitForExit(10000);

    public void Dispose()
    {
        if (!process.HasExited)
        {
            process.Kill();
        }
    }

    public static string Text(string screen, string path) => Regex.Match(screen, "text [^\n]*" + path + ": ([^\n]*)").Groups[1].Value;

    public static double Fill(string screen, string path = "RatingBar") => double.Parse(Regex.Match(screen, "fill " + path + ": (\\S+)").Groups[1].Value);

    // The points to click for a tag, as "x y".
    public static List<string> Points(string screen, string tag) => Regex.Matches(screen, "collider " + tag + " at (\\S+ \\S+):").Select(m => m.Groups[1].Value).ToList();

    public static Dictionary<string, string> Traits(string text) => Regex.Matches(text, "(\\w+): (\\w+)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
}
