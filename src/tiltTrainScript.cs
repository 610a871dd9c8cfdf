/*
 * Each frame feeds the horizontal input axis into the Animator float "AD".
 */
using UnityEngine;

public class tiltTrainScript : MonoBehaviour
{
    public float Horizontal;
    void Update()
    {
        Horizontal = Input.GetAxis("Horizontal");
        GetComponent<Animator>().SetFloat("AD", Horizontal);
    }
}
