using UnityEngine;
using Xunit;

public class TrackMovementTests
{
    // Under a parent moved to (10, 0, 5), turned a quarter about y and scaled twice, a track at
    // (0, 0, 1) puts a node n at (12, 0, 5) + (2 n.z, 0, -2 n.x).
    static TrackMovement MakeTrack(Vector3[] nodes, Vector3[] directions)
    {
        Engine.Reset();
        Transform parent = new GameObject("Tracks").transform;
        parent.localPosition = new Vector3(10, 0, 5);
        parent.localRotation = Quaternion.AngleAxis(90, Vector3.up);
        parent.localScale = new Vector3(2, 2, 2);
        TrackMovement track = new GameObject("Track").AddComponent<TrackMovement>();
        track.transform.parent = parent;
        track.transform.localPosition = new Vector3(0, 0, 1);
        Scenes.Set(track, "m_Nodes", nodes);
        Scenes.Set(track, "m_Directions", directions);
        return track;
    }

    [Fact]
    public void RatioIsClampedAndEachSegmentGetsAnEqualShare()
    {
        TrackMovement track = MakeTrack(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, 4) },
            new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(1, 0, 0) });
        Player.Near(new Vector3(12, 0, 5), track.GetPosition(-1));
        // The short segment gets the same half of the ratio as the long one.
        Player.Near(new Vector3(14, 0, 5), track.GetPosition(0.5f));
        Player.Near(new Vector3(17, 0, 5), track.GetPosition(0.75f));
        Player.Near(new Vector3(20, 0, 5), track.GetPosition(1));
        Player.Near(new Vector3(20, 0, 5), track.GetPosition(2));
        Player.Near(new Vector3(1, 0, 0), track.GetDirection(-1));
        Player.Near(new Vector3(0.5f, 0, -0.5f), track.GetDirection(0.25f));
        Player.Near(new Vector3(0, 0, -1), track.GetDirection(2));

        track = MakeTrack(new[] { new Vector3(0, 0, 3) }, new[] { new Vector3(1, 0, 0) });
        foreach (float ratio in new[] { 0, 0.5f, 1 })
            Player.Near(new Vector3(18, 0, 5), track.GetPosition(ratio));
    }
}
