/*
 * Drives the locomotive in MainGame and checks its speed, the tracks it takes, the end platform,
 * the camera, the horn and whistle, the animator, track gizmos and the queued next track. Private
 * fields of TrainLogic, such as its current track and position ratio, are read through
 * Player.Field with reflection. TracksTaken loads the scene, holds one input line and records each
 * change of the current track's name, frame by frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TrainTests
{
    static TrainLogic Train => Player.Find<TrainLogic>("Locomotive");
    static Transform Locomotive => Train.transform;
    static TrackMovement Track => (TrackMovement)Player.Field(Train, "m_Track");

    // The tracks that the train takes, each named once.
    static List<string> TracksTaken(string line, int frames)
    {
        Program.Load("MainGame");
        var taken = new List<string>();
        Player.PlayUntil(line, () =>
        {
            // LastOrDefault gives null while the list is empty, so the first track is always
            // recorded. After that, only changes are added.
            if (taken.LastOrDefault() != Track.name)
                taken.Add(Track.name);
            // Never done, so PlayUntil runs all the given frames.
            return false;
        }, frames);
        return taken;
    }

    [Fact]
    public void DrivingSpeedsUpBrakesAndFollowsTheTrack()
    {
        Program.Load("MainGame");
        Player.Play(Player.Repeat("Vertical=1", 60));
        // Full throttle for 60 frames reaches top speed 1. The locomotive must sit at its track's
        // point for the current ratio and face along that track's direction there.
        Assert.Equal(1, Train.GetSpeed());
        float ratio = (float)Player.Field(Train, "m_CurrentPositionOnTrack");
        Player.Near(Track.GetPosition(ratio), Locomotive.position);
        Player.Near(Track.GetDirection(ratio).normalized, Locomotive.rotation * new Vector3(0, 0, 1));
        Player.Play(Player.Repeat("Vertical=1,Space", 60));
        // Braking while still holding throttle brings the speed down to 0.1.
        Assert.Equal(0.1f, Train.GetSpeed());
    }

    [Fact]
    public void SensorAtTrackAsStartTakesTheTrainBackOntoIt()
    {
        // Take(3) allows the loop to go on past the return to TrackA.
        Assert.Equal(new[] { "TrackA", "TrackB", "TrackA" }, TracksTaken("Vertical=1", 250).Take(3));
    }

    [Fact]
    public void SwitchTakesTheSwitchTrackWhileItsKeyIsHeld()
    {
        // Holding LeftShift goes from TrackA to TrackC and stays there for all 150 frames.
        Assert.Equal(new[] { "TrackA", "TrackC" }, TracksTaken("Vertical=1,LeftShift", 150));
    }

    [Fact]
    public void EndPlatformStopsTheDrivingAndDropsTheTrainInTheHole()
    {
        Program.Load("MainGame");
        // The end platform is reached when TrainLogic turns itself off.
        Player.PlayUntil("Vertical=1,LeftShift", () => !Train.enabled, 300);
        Vector3 stopped = Locomotive.position;
        Player.Play(Player.Repeat("Vertical=1", 10));
        // Within 10 frames the train first rises more than 1. After 150 more it has fallen below
        // -5 with x and z unchanged.
        Assert.True(Locomotive.position.y > stopped.y + 1);
        Player.Play(Player.Repeat("Vertical=1", 150));
        Player.Near(new Vector3(stopped.x, Locomotive.position.y, stopped.z), Locomotive.position);
        Assert.True(Locomotive.position.y < -5);
    }

    [Fact]
    public void MouseTurnsTheCameraWhichThenEasesHome()
    {
        Program.Load("MainGame");
        Transform camera = GameObject.Find("Main Camera").transform, home = GameObject.Find("CameraHome").transform;
        // Two frames of mouse movement turn the camera, which is still more than 1 away 40 frames
        // later. By 100 frames after that it is back at CameraHome's position and upright.
        Player.Play(new[] { "Mouse X=2", "Mouse X=2" }.Concat(Player.Repeat("", 40)).ToArray());
        Assert.True((camera.position - home.position).magnitude > 1);
        Player.Play(Player.Repeat("", 100));
        Player.Near(home.position, camera.position);
        Player.Near(home.rotation * Vector3.up, camera.rotation * Vector3.up);
    }

    [Fact]
    public void HornAndWhistleSoundWhileHeld()
    {
        Program.Load("MainGame");
        // Holding E on frames 1 and 2 plays the horn; releasing it on frame 3 stops the horn. Q
        // does the same with the whistle on frames 4 to 6.
        Assert.Equal(new[] { "1 Locomotive: play Horn", "3 Locomotive: stop Horn", "4 Locomotive: play Whistle", "6 Locomotive: stop Whistle" }, Player.Lines("E", "E", "", "Q", "Q", ""));
    }

    [Fact]
    public void HorizontalReachesTheAnimator()
    {
        Program.Load("MainGame");
        Assert.EndsWith(" AD=-1", Player.Lines("Horizontal=-1,show").Single(l => l.StartsWith("1 Locomotive ")));
    }

    [Fact]
    public void SelectedTrackDrawsItsNodesWhereItLies()
    {
        Program.Load("MainGame");
        // Moving the parent to (3, 0, -2) checks that the gizmos follow where the track now lies.
        GameObject.Find("Tracks").transform.position = new Vector3(3, 0, -2);
        string output = Player.Play("select TrackB");
        // Cubes are expected at ratios 0, 0.2 up to 1, six points with equal shares along the
        // track.
        for (int i = 0; i < 6; i++)
            Assert.Contains("gizmo cube at " + Player.Find<TrackMovement>("TrackB").GetPosition(i / 5f) + " size", output);
        Assert.Contains("gizmo ray from (3.00, 0.00, 48.00) along (-1.00, 0.00, 0.00)", output);
        Assert.Equal(6, Regex.Matches(output, "gizmo ray").Count);
    }

    [Fact]
    public void QueuedTrackIsNeverTheCurrentOneAndIsUsedOnce()
    {
        Program.Load("MainGame");
        // Queuing the track the train is already on must be refused. After the train reaches
        // TrackB, the queued track must be cleared again.
        Train.TrySetNextTrack(Track);
        Assert.Null(Player.Field(Train, "m_NextTrack"));
        Player.PlayUntil("Vertical=1", () => Track.name == "TrackB", 200);
        Assert.Null(Player.Field(Train, "m_NextTrack"));
    }
}
