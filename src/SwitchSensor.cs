using UnityEngine;

/// <summary>
/// Logic for turning toggle switch, determines next TrackMovement.
/// </summary>
public class SwitchSensor : MonoBehaviour
{
    /// <summary>
    /// Tracks of switch
    /// </summary>
    public TrackMovement m_StraightTrack;
    /// <summary>
    /// Used when m_Key is held as the locomotive enters; m_StraightTrack otherwise.
    /// </summary>
    public TrackMovement m_SwitchTrack;

    /// <summary>
    /// Key for changing direction.
    /// </summary>
    public KeyCode m_Key;
    /// <summary>
    /// The key is read only on the frame the locomotive enters. The choice is only queued and takes
    /// effect when the current track ends; a later sensor overwrites it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // check if locomotive entering switch
        if (other.CompareTag("Locomotive"))
        {
            // check if the keyboard key is pressed
            if (Input.GetKey(m_Key))
            {
                // if the key is pressed, then switch track for locomotive to switch track
                other.GetComponent<TrainLogic>().TrySetNextTrack(m_SwitchTrack);
            }
            else
            {
                // if the key is not pressed, then switch track for locomotive to straight track
                other.GetComponent<TrainLogic>().TrySetNextTrack(m_StraightTrack);
            }
        }
    }
}
