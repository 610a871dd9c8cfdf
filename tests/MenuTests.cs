/*
 * Drives the menu, main game and HueCube scenes through Player, which types lines into the program
 * a frame at a time and returns what it prints, then checks that output. The assertions expect
 * each printed line to start with its frame number, so "2 Application.Quit" means the quit came on
 * the second frame. Each test loads its scene with Program.Load before playing; Player.Find and
 * regular expressions pull objects and values back out for comparison.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ProBuilder2.Common;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLoadsTheGame()
    {
        Program.Load("Menu");
        Assert.Contains("1 LoadScene MainGame", Player.Play("click PlayButton", ""));
        Assert.NotNull(GameObject.Find("Locomotive"));
        Assert.Null(GameObject.Find("PlayButton"));
    }

    [Fact]
    public void QuitAsksForConfirmation()
    {
        Program.Load("Menu");
        // The first YesButton click comes before the panel is shown and must not quit. Shown, the
        // panel sits at y 280; after No it is at y 1000. Only the second Yes, on frame 5, quits.
        string output = Player.Play("click YesButton", "click QuitButton,show", "click NoButton,show", "click QuitButton", "click YesButton", "");
        Assert.Contains("2 ConfirmQuitPanel (480.00, 280.00, 0.00)", output);
        Assert.Contains("3 ConfirmQuitPanel (480.00, 1000.00, 0.00)", output);
        Assert.Single(Regex.Matches(output, "Quit\n"));
        Assert.EndsWith("5 Application.Quit\n", output);
    }

    [Fact]
    public void EscapeQuits()
    {
        Program.Load("Menu");
        // An empty line is a frame with no input, so in the menu the Escape on frame 2 quits.
        Assert.EndsWith("2 Application.Quit\n", Player.Play("", "Escape", ""));
        Program.Load("MainGame");
        Assert.EndsWith("1 Application.Quit\n", Player.Play("Escape", ""));
    }

    [Fact]
    public void MusicPlaysClipAfterClipIntoTheGame()
    {
        Program.Load("Menu");
        string output = Player.Play(Player.Repeat("", 10).Append("click PlayButton").Concat(Player.Repeat("", 600)).ToArray());
        AudioClip[] clips = Player.Find<MusicManager>("Music").m_MusicClips;
        // Single throws if a printed clip name matches no clip, or more than one.
        var plays = Regex.Matches(output, @"(\d+) Music: play (\w+)").Select(m => (frame: int.Parse(m.Groups[1].Value), clip: clips.Single(c => c.name == m.Groups[2].Value))).ToList();
        Assert.Equal(1, plays[0].frame);
        Assert.True(plays.Count >= 4);
        // Each clip must start exactly its own length in frames after the one before it. For
        // example, a 5 s clip at 0.02 s a frame puts the next start 250 frames later.
        for (int i = 1; i < plays.Count; i++)
            Assert.Equal(plays[i - 1].frame + (int)Math.Round(plays[i - 1].clip.length / Time.deltaTime), plays[i].frame);
    }

    [Fact]
    public void HueCubeGivesEachCornerAHueRoundTheWheel()
    {
        Program.Load("HueCube");
        string[] shown = Regex.Matches(Player.Lines("show").Single(l => l.StartsWith("1 Cube ")), @"RGBA\(([^)]*), 1.000\)").Select(m => m.Groups[1].Value).ToArray();
        string[] hues = { "1.000, 0.000, 0.000", "1.000, 0.750, 0.000", "0.500, 1.000, 0.000", "0.000, 1.000, 0.250", "0.000, 1.000, 1.000", "0.000, 0.250, 1.000", "0.500, 0.000, 1.000", "1.000, 0.000, 0.750" };
        pb_IntArray[] corners = Player.Find<pb_Object>("Cube").sharedIndices;
        // 24 vertices, four on each of six faces; 8 corners, each shared by three vertices.
        Assert.Equal(24, shown.Length);
        Assert.Equal(8, corners.Length);
        // The corners come in the order that CubeGenerator first reaches their positions. Corner i
        // must show hues[i] on every vertex, the hues stepping 45 degrees from red.
        for (int i = 0; i < corners.Length; i++)
            Assert.All(corners[i].array, n => Assert.Equal(hues[i], shown[n]));
    }
}
