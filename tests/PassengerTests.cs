/*
 * Plays MainGame and checks how passengers board, how the carriage counts them, how the bump and
 * tipping throw them out, and how the score and its sounds follow. The helpers look objects up by
 * name on each use, so after every Program.Load they refer to the newly loaded scene. Some tests
 * set passengerCounter or call scoreChanger and ThrowPassengers directly, then play frames to see
 * the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PassengerTests
{
    static passengersCountScript Carriage => Player.Find<passengersCountScript>("Carriage");
    static scoreManagerScript Score => Player.Find<scoreManagerScript>("Score");
    /// <summary>
    /// A passenger that can no longer be found counts as x 0, so an all-zero array means all six
    /// are gone.
    /// </summary>
    static float[] Passengers => Enumerable.Range(1, 6).Select(i => GameObject.Find("Passenger" + i)?.transform.position.x ?? 0).ToArray();

    [Fact]
    public void PassengersWalkTwoAtATimeWhileTheTrainIsSlowInTheStation()
    {
        Program.Load("MainGame");
        Player.Play(Player.Repeat("Space", 40));
        // After 40 frames of braking, only the first two passengers have got past x 5.
        Assert.Equal(new[] { true, true, false, false, false, false }, Passengers.Select(x => x < 5));
        Player.Play(Player.Repeat("Vertical=1", 5));
        float[] walked = Passengers;
        Player.Play(Player.Repeat("Vertical=1", 20));
        // Five full-throttle frames speed the train up; from then on, 20 more frames leave every
        // passenger where they stood.
        Assert.Equal(walked, Passengers);
    }

    [Fact]
    public void CarriageCountsPassengersInUpToFifty()
    {
        Program.Load("MainGame");
        // After 349 frames of braking, the show on frame 350 must read 6 aboard.
        Assert.EndsWith(" text \"6\"", Player.Lines(Player.Repeat("Space", 349).Append("show").ToArray()).Single(l => l.StartsWith("350 Counter ")));
        Assert.Equal(new float[6], Passengers);
        Program.Load("MainGame");
        // Starting at 50, the count must stay 50 and Passenger1 must still be waiting, so 50 is
        // the cap.
        Carriage.passengerCounter = 50;
        Player.Play(Player.Repeat("Space", 350));
        Assert.Equal(50, Carriage.passengerCounter);
        Assert.NotNull(GameObject.Find("Passenger1"));
    }

    // Braking through the station, then crawling round to the bump.
    [Fact]
    public void BumpThrowsThePassengersOutForPoints()
    {
        Program.Load("MainGame");
        string[] lines = Player.Lines(Player.Repeat("Space", 1100));
        // Everything below is timed from the frame of the first Scream.
        int enter = int.Parse(lines.First(l => l.EndsWith(" Bump: one shot Scream")).Split(' ')[0]);
        Assert.Equal(6, lines.Count(l => l == enter + " Score: one shot PointUp"));
        Assert.Contains(enter + 1 + " lol", lines);
        Assert.Contains(enter + 86 + " Bump: play ScreamLoop", lines);
        string[] leaving = lines.SkipWhile(l => !l.EndsWith(" Bump: stop ScreamLoop")).Select(l => l.Substring(l.IndexOf(' '))).ToArray();
        Assert.Equal(new[] { " Bump: stop ScreamLoop", " Bump: stop Scream", " Bump: stop Gasp", " Bump: one shot Gasp" }, leaving);
        // 60 is six passengers at 10 points each, matching the six PointUp sounds on the bump
        // frame.
        Assert.Equal(60, Score.score);
        Assert.Equal(0, Carriage.passengerCounter);
        Assert.Contains(GameObject.Find("Ragdoll(Clone)").transform.position, Carriage.throwWaypoints.Select(w => w.transform.position));

        // At full speed the train has left before the looping scream is due.
        Program.Load("MainGame");
        string output = Player.Play(Player.Repeat("Vertical=1", 300));
        Assert.Contains("Bump: one shot Gasp", output);
        Assert.DoesNotContain("play ScreamLoop", output);
    }

    [Fact]
    public void ScoreShowsEachChangeWithItsSound()
    {
        Program.Load("MainGame");
        // Capture before any play prints at frame 0. The change of 0 must print nothing: only four
        // Score lines are expected.
        string output = Player.Capture(() => Score.scoreChanger(10)) + Player.Play("show") + Player.Capture(() => Score.scoreChanger(-5)) + Player.Capture(() => Score.scoreChanger(0)) + Player.Play("show");
        Assert.Equal(new[] { "0 Score: one shot PointUp", "1 Score (0.00, 10.00, 0.00) text \"SCORE: 10\"", "1 Score: one shot PointDown", "2 Score (0.00, 10.00, 0.00) text \"SCORE: 5\"" },
            output.Split('\n').Where(l => l.Contains(" Score")));
    }

    [Fact]
    public void TippedCarriageThrowsPassengersOutOneAtATime()
    {
        // Past the bump, with the station emptied: three aboard, upright.
        Program.Load("MainGame");
        // After 1100 idle frames the train is past the bump and the station is empty.
        Player.Play(Player.Repeat("", 1100));
        Carriage.passengerCounter = 3;
        Player.Play(Player.Repeat("", 100));
        Assert.Equal(3, Carriage.passengerCounter);
        // Turned as the tilt animation would turn it.
        Carriage.transform.localRotation = Quaternion.AngleAxis(90, new Vector3(0, 0, 1));
        int aboard = 3;
        // Each frame may drop the count by one at most. The 1400-frame cap keeps the loop from
        // running forever if no one is thrown out.
        Player.PlayUntil("", () =>
        {
            Assert.InRange(aboard - Carriage.passengerCounter, 0, 1);
            aboard = Carriage.passengerCounter;
            return aboard == 0;
        }, 1400);
        Assert.Equal(0, aboard);
        // 60 from the bump plus 3 passengers at 10 each.
        Assert.Equal(90, Score.score);
    }

    [Fact]
    public void ThrowPassengersThrowsNoMoreThanAreAboard()
    {
        Program.Load("MainGame");
        Carriage.passengerCounter = 2;
        Carriage.ThrowPassengers(0);
        Assert.Equal(2, Carriage.passengerCounter);
        // With 2 aboard, asking for 5 scores only 20, two at 10 each.
        Carriage.ThrowPassengers(5);
        Assert.Equal(20, Score.score);
    }
}
