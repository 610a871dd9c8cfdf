using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Responsible for passenger entering on the one side of train.
/// </summary>
public class passengerEnterScript : MonoBehaviour
{
    [SerializeField]
    private Transform m_PassengerContainer;
    public float enteringSpeed; 
    /// <summary>
    /// Found by tag in Awake; speed is read from here, not from the colliding object.
    /// </summary>
    private TrainLogic m_TrainLogic;

    /// <summary>
    /// Filled once in Awake; destroyed entries are dropped lazily in FixedUpdate.
    /// </summary>
    private List<Transform> m_Passengers = new List<Transform>();

    /// <summary>
    /// Found once in Awake; at least one object tagged "carriage" must exist, since FixedUpdate
    /// takes the index modulo this count.
    /// </summary>
    private GameObject[] m_Wagons;

    /// <summary>
    /// Recomputed every physics step while the locomotive is inside; with a minimum speed of 0.1
    /// the train must be near its slowest.
    /// </summary>
    private bool m_CanEnterTrain;

    // Add all passengers and chache train
    private void Awake()
    {
        // Add all passengers
        foreach (Transform passenger in m_PassengerContainer)
        {
            // Only direct children tagged "passenger" can board.
            if (passenger.CompareTag("passenger"))
            {
                m_Passengers.Add(passenger);
            }
        }
        // Get train logic component
        m_TrainLogic = GameObject.FindWithTag("Locomotive").GetComponent<TrainLogic>();

        // Add all wagons
        m_Wagons = GameObject.FindGameObjectsWithTag("carriage");

        // There may be question why in the code we count unchraged line everytime?
        //1. Because we don't want to reference any line in the code to avoid all problems
        //2. Because we can add some wagons in runtime and the system will be always working well and the behavior will be predicted
    }
    /// <summary>
    /// Only the first two list entries move, enteringSpeed units per physics step; when one is
    /// destroyed on reaching the train, the next moves up.
    /// </summary>
    private void FixedUpdate()
    {
        // If we can enter
        if (m_CanEnterTrain == true)
        {
            // Move less than 2 passengers (we want to be faster or equal ad the end of thsi function is 1 times)
            for (int i = 0; i < Mathf.Min(2, m_Passengers.Count); i++)
            {
                // Remove destroyed objects from a list (many functions will call remover instantly)
                if (m_Passengers[i] == null)
                {
                    // The entry shifted into index i is skipped this step; the loop bound is
                    // re-evaluated each pass.
                    m_Passengers.RemoveAt(i);
                }
                else
                {
                    // Move. The '%' is the same as loopinh if the wagon count is 1 but the passengers_to_enter is 2
                    m_Passengers[i].position = Vector3.MoveTowards(m_Passengers[i].position, m_Wagons[i % m_Wagons.Length].transform.position, enteringSpeed);
                }
            }
        }
    }

    // Some function that checks if train is collinding with stops
    private void OnTriggerStay(Collider other)
    {
        //Check if the thing is a train
        if (other.CompareTag("Locomotive"))
        {
            // Just get speed
            float speed = m_TrainLogic.GetSpeed();

            // Set passenger can(or not) enter value
            m_CanEnterTrain = speed <= 0.15f;
        }
    }

    // If we leave just let us to say passenger that can't enter the train
    private void OnTriggerExit(Collider other)
    {
        // Any collider leaving clears boarding, not only the locomotive.
        m_CanEnterTrain = false;
    }
}
