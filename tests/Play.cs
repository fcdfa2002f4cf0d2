using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, as the engine does: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game from the README's start, with its own data folder, and plays it by typed lines.
// An error that the game logs fails the test.
public abstract class Play : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "tycoon-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter(), errors = new StringWriter();
    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    protected Play()
    {
        Console.SetOut(output);
        Console.SetError(errors);
        Program.Start(folder);
    }

    public void Dispose()
    {
        Program.Quit();
        GMHZ_Show.IncentivizedAvailable = true;
        CultureInfo.CurrentCulture = culture;
        Console.SetOut(stdout);
        Console.SetError(stderr);
        Directory.Delete(folder, true);
        Assert.Equal("", errors.ToString());
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Command(line);
    }

    protected void Restart()
    {
        Program.Quit();
        Program.Start(folder);
    }

    // Plays on, a frame at a time, for at most the given seconds of game time until the condition holds.
    protected static void Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += Program.Step)
        {
            Assert.True(t < seconds, "still waiting after " + seconds + " s");
            Run("wait 0");
        }
    }

    protected string Output => output.ToString();
    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;
    protected static bool Active(string name) => Find(name).activeInHierarchy;
    protected static bool Playing(string name) => Get<AudioSource>(name).isPlaying;
    protected static PlayerData Data => PlayerData.instance;

    protected static long Gold
    {
        get => long.Parse(Data.gold.ToString());
        set => Data.gold = value;
    }
}
