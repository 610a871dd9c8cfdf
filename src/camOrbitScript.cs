using UnityEngine;

/// <summary>
/// Orbits the camera around target with horizontal mouse movement, and eases it back to resetTarget
/// after a spell without input.
/// </summary>
public class camOrbitScript : MonoBehaviour
{
    public float speed;
    public GameObject target;

    public GameObject resetTarget;
    /// <summary>
    /// Slerp fraction applied each frame (0..1); 0.1 covers a tenth of the remaining angle per
    /// frame.
    /// </summary>
    public float rotateResetSpeed;

    /// <summary>
    /// MoveTowards step in world units per frame, not scaled by frame time.
    /// </summary>
    public float positionResetSpeed;

    /// <summary>
    /// Seconds of Mouse X within ±0.1 before the camera starts returning.
    /// </summary>
    public float noMovementTimer;

    float realNoMovementTimer;

    // Start is called before the first frame update
    void Start()
    {
        // Starts full so the camera waits a whole noMovementTimer before its first return.
        realNoMovementTimer = noMovementTimer;
    }

    // Update is called once per frame
    void Update()
    {
        //What to do if camera actually moved
        if (Input.GetAxis("Mouse X") > 0 || Input.GetAxis("Mouse X") < 0)
        {
            //Set timer to defualt (we want camera to stay where we moved it)
            realNoMovementTimer = noMovementTimer;
            transform.LookAt(target.transform);
            // Rotates around world up by Mouse X * speed degrees this frame.
            transform.RotateAround(
                target.transform.position,
                Vector3.up,
                Input.GetAxis("Mouse X") * speed
                );
        }

        //What to do if camera didn't move in dead zone
        if(Input.GetAxis("Mouse X") < 0.1f && Input.GetAxis("Mouse X") > -0.1f)
        {
            //Begin ticking timer
            realNoMovementTimer -= Time.deltaTime;

            //And once timer is 0
            if(realNoMovementTimer <= 0)
            {
                //Start to move camera position to a starting one we already placed
                transform.position = Vector3.MoveTowards(transform.position, resetTarget.transform.position, positionResetSpeed);

                //And rotate
                transform.rotation = Quaternion.Slerp(transform.rotation, resetTarget.transform.rotation, rotateResetSpeed);
            }
        }
    }
}
