using UnityEngine;
using System.Collections;


public class beginThrowingScript : MonoBehaviour
{
    // This script is for throwing off passengers after the player bumps into a locomotive
    public passengersCountScript[] passengerThrow;

    public AudioSource vlAudio;
    public AudioSource veAudio;
    public AudioSource vsAudio; //audio source doesn't loop - so starting it after vs ends
    public bool lAudio; //boolean just for triggering looping audio source after splat
    public bool dontPlay;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Locomotive"))
        {
            aStart(); //playing audio source for screaming
            // Cleared on every entry so a loop delayed by an earlier exit can play again on this
            // hit.
            dontPlay = false;
            lAudio = true;
            // Searched on every hit, so cars spawned since the last hit are also emptied.
            passengerThrow = FindObjectsOfType(typeof(passengersCountScript)) as passengersCountScript[];

            for (int i = 0; i < passengerThrow.Length; i++)
            {
                passengerThrow[i].DumpPassengers();
            }
        }
    }


    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Locomotive"))
        { 
        // lAudio gates the stay callback so only one delayed loop starts per entry.
        if (lAudio == true)
        {
                Debug.Log("lol");
                    StartCoroutine(vsWait());
                    lAudio = false;  
            }
        }
    }

    IEnumerator vsWait()
    {
        // Delay before the looping sound, long enough for the scream to finish since it doesn't
        // loop.
        yield return new WaitForSeconds(1.69f);
   
        playLooping();
    
    }

   
    void playLooping()
    {
        // Skips the loop if the locomotive left during the delay.
        if (dontPlay == false)
        {
            vlAudio.Play();
        }
       
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Locomotive"))
        {
            dontPlay = true;
            vlAudio.Stop(); //stopping all audio
            vsAudio.Stop();
            veAudio.Stop();
            veAudio.PlayOneShot(veAudio.clip); //playing passenger end (gasp) after the stop, so it isn't cut
        }
         
    }

    void aStart()
    {
        vsAudio.PlayOneShot(vsAudio.clip); //playing audio starting right away
    }
}
