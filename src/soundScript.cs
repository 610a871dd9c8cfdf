using UnityEngine;

public class soundScript : MonoBehaviour
{
    public AudioSource hornSound;
    public AudioSource wistleSound;

    public bool nearStation;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // Play restarts the clip on each press, and releasing E stops it, so the horn lasts
            // only while held.
            hornSound.Play();
        }

        else if (Input.GetKeyUp(KeyCode.E))
        {
            hornSound.Stop();
        }

        //This is wistle sound on button
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Same hold-to-sound behaviour as the horn, on Q.
            wistleSound.Play();
        }

        else if (Input.GetKeyUp(KeyCode.Q))
        {
            wistleSound.Stop();
        }
    }
}
