using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Updates score text
/// </summary>
public class scoreManagerScript : MonoBehaviour
{
    // Declaring vars for input
    public GameObject scoreText;
    /// <summary>
    /// Shown every frame, so direct writes appear on the next frame.
    /// </summary>
    public int score;

    //And sound ones
    public AudioSource puAudio;
    /// <summary>
    /// puAudio plays on gains and pdAudio on losses; zero plays neither.
    /// </summary>
    public AudioSource pdAudio;

    //Update is called once per frame
    void Update()
    {
        // We are drawing score text to user interface
        scoreText.GetComponent<TextMesh>().text = "SCORE: " + score;
    }

    // Mathchin' with negative or positive score
    public int scoreChanger(int points)
    {
        //For sound
        if (points > 0)
        {
            // PlayOneShot lets rapid changes overlap instead of cutting each other off.
            puAudio.PlayOneShot(puAudio.clip);
        }

        //For sound
        if (points < 0)
        {
            pdAudio.PlayOneShot(pdAudio.clip);
        }

        //Setting the score accordingly to the source of the changeges.
        score = score + points;

        //Returning value
        return score;
    }
}
