using UnityEngine;

/// <summary>
/// Counts passengers that touch this object and throws them back out when the train tips.
/// </summary>
public class passengersCountScript : MonoBehaviour
{
    public int passengerCounter;
    public scoreManagerScript m_ScoreManagerScript;
    public GameObject[] throwWaypoints;

    public GameObject throwRagdoll;

    public GameObject[] flyToPoints;

    /// <summary>
    /// Once true, passengers touching the train are neither counted nor destroyed; nothing sets it
    /// back to false.
    /// </summary>
    public bool amountHit;
    void OnCollisionEnter(Collision other)
    {
        if (amountHit != true)
        {
            if (other.gameObject.tag == "passenger")
            {
                passengerCounter += 1;
                Destroy(other.gameObject);
         
            }
        }
    }
    void Update()
    {
        GetComponentInChildren<TextMesh>().text = passengerCounter.ToString();

        if (passengerCounter >= 50)
        {
            amountHit = true;

        }
        //throw passengers based on the train crash
        //crash sensitivity
        if (Vector3.Dot(transform.up, Vector3.up) < 0.7f && Random.Range(0, 100) == 0)
        {
            // A tilt past about 45° (dot below 0.7) gives a 1-in-100 chance each frame to throw
            // one passenger.
            ThrowPassengers(1);
        }
    }
    public void ThrowPassengers(int amount)
    {
        // Never throws more passengers than are aboard; zero or negative amounts throw none.
        int toThrow = Mathf.Min(passengerCounter, amount);
        for (int i = 0; i < toThrow; i++)
        {
            // throwWaypoints must be non-empty.
            GameObject waypoint = throwWaypoints[Random.Range(0, throwWaypoints.Length)];

            passengerCounter -= 1;
            //throw them at random waypoints out there
            Instantiate(throwRagdoll, waypoint.transform.position, Quaternion.identity);
            // Each thrown passenger adds 10 points.
            m_ScoreManagerScript.scoreChanger(10);
        }
    }
    public void DumpPassengers()
    {
        ThrowPassengers(passengerCounter);
    }

}
