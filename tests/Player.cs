using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Types lines into the start, as a player does, and reads what it prints.
/// </summary>
static class Player
{
    public static string Play(params string[] lines) => Capture(() => Program.Play(new StringReader(string.Concat(lines.Select(l => l + "\n")))));

    public static string[] Lines(params string[] lines) => Play(lines).Split('\n', StringSplitOptions.RemoveEmptyEntries);

    public static string Capture(Action run)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        run();
        Console.SetOut(console);
        return output.ToString();
    }

    // Plays the line a frame at a time until done, for the frames given at most.
    public static void PlayUntil(string line, Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
            Play(line);
    }

    public static string[] Repeat(string line, int count) => Enumerable.Repeat(line, count).ToArray();
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static object Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
}
