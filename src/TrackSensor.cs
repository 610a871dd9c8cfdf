using UnityEngine;

/// <summary>
/// TrackSensor triggers when train hit it
/// </summary>
public class TrackSensor : MonoBehaviour
{
    /// <summary>
    /// TrackMovement that the sensor is attached to
    /// </summary>
    private TrackMovement m_Track;

    // Cache references
    private void Awake()
    {
        // The sensor must be a direct child of a TrackMovement object.
        m_Track = transform.parent.GetComponent<TrackMovement>();
    }

    /// <summary>
    /// Called when the track sensor triggers.
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // check if we hit it with our train
        if (other.CompareTag("Locomotive"))
        {
            // set next track for train
            other.GetComponent<TrainLogic>().TrySetNextTrack(m_Track);
        }
    }
}
