using UnityEngine;

/// <summary>
/// Contains logic for end game platform, checks for collision with locomotive, sets the game state to end and
/// makes the train fall in the hole.
/// </summary>
public class EndGame : MonoBehaviour
{
    /// <summary>
    /// Sets off train falling in the hole
    /// </summary>
    /// <param name="other">Collider of entering train</param>
    private void OnTriggerEnter(Collider other)
    {
        // if we hit the train
        if (other.CompareTag("Locomotive"))
        {
            // disable train logic script
            other.GetComponent<TrainLogic>().enabled = false;
            // disable kinematic of player and push it upwards before it falls in the hole
            other.GetComponent<Rigidbody>().isKinematic = false;
            // TrainLogic is disabled first so it stops placing the train each frame; the body then
            // turns dynamic and gets a 10 units/s upward kick, ignoring mass, before gravity drops
            // it.
            other.GetComponent<Rigidbody>().AddForce(Vector3.up * 10, ForceMode.VelocityChange);
        }
    }
}
