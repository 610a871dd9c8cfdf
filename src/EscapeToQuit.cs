using UnityEngine;

/// <summary>
/// Quits the game when key escape is pressed
/// </summary>
public class EscapeToQuit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //Constantly referencing Input class to check if player pressed Escape
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
}
