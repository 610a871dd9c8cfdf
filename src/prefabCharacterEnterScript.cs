using UnityEngine;


public class prefabCharacterEnterScript : MonoBehaviour
{
    /// <summary>
    /// Link to the passenger-boarding logic; nothing in this class reads it.
    /// </summary>
    public passengerEnterScript _PES;

    // Use this for initialization
    void Start()
    {

    }
}
