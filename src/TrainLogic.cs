using System;
using UnityEngine;

/// <summary>
/// Logic for the train on track: acceleration, speed, switch.
/// </summary>
public class TrainLogic : MonoBehaviour
{
    /// <summary>
    /// Current track
    /// </summary>
    [SerializeField]
    private TrackMovement m_Track;

    /// <summary>
    /// Multiplier applied to acceleration input
    /// </summary>
    [SerializeField]
    private float m_AccelerationMultiplier = 1;

    /// <summary>
    /// Prefab of carriage
    /// </summary>
    [SerializeField]
    private GameObject m_CarriagePrefab;

    /// <summary>
    /// Progress in track in 0..1 range
    /// </summary>
    
    private float m_CurrentPositionOnTrack = 0.5f;
    /// <summary>
    /// Kept in 0.1..1, so the train never fully stops.
    /// </summary>
    private float m_Velocity;
    private TrackMovement m_NextTrack;

    private void Start()
    {
        // Places the parent; Update then places this transform.
        transform.parent.position = m_Track.GetPosition(m_CurrentPositionOnTrack);
    }

    private void Update()
    {
        float computedAcceleration = Input.GetKey(KeyCode.Space) ? -1.0f : Input.GetAxis("Vertical") * m_AccelerationMultiplier; // for smooth moving
        // Space brakes at -1 per second, overriding the Vertical input.
        m_Velocity = Mathf.Clamp(m_Velocity + computedAcceleration * Time.deltaTime, 0.1f, 1.0f);

        // Ratio gained per second is half the velocity, so a track takes 2 s at full speed and 20
        // s at the minimum, whatever its length.
        float positionShift = m_Velocity * 0.5f * Time.deltaTime;
        m_CurrentPositionOnTrack += positionShift;

        // Resetting to 0 drops any overshoot beyond 1.
        if (m_CurrentPositionOnTrack > 1)
        {
            // the end of track reached, let's start from the beginning
            m_CurrentPositionOnTrack = 0;

            // Without a queued track the same track restarts from its start.
            if (m_NextTrack)
            {
                // if we have new track, let's use it
                m_Track = m_NextTrack;
                // Cleared so a queued track is used once.
                m_NextTrack = null;
            }
        }

        var nextTarget = m_Track.GetPosition(m_CurrentPositionOnTrack);
        var dir = m_Track.GetDirection(m_CurrentPositionOnTrack);

        transform.position = nextTarget;
        transform.LookAt(nextTarget + dir);
    }
    /// <summary>
    /// Trying to set next track, to move on at the end of track
    /// </summary>
    /// <param name="newTrack">new track to go to</param>
    public void TrySetNextTrack(TrackMovement newTrack)
    {
        // Enough sitting, we want to move on!

        if (newTrack != m_Track)
            m_NextTrack = newTrack;
    }

    /// <summary>
    /// Returns current speed
    /// </summary>
    /// <returns>current speed</returns>
    public float GetSpeed()
    {
        // Stations compare this value with 0.15 to let passengers board.
        return m_Velocity;
    }
}
