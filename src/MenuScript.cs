using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Logic for main menu scene: quits or transition to a gameplay level.
/// </summary>
public class MenuScript : MonoBehaviour
{
    public GameObject PlayButton;
    public GameObject QuitButton;
    /// <summary>
    /// Never deactivated; shown and hidden only by moving it between (480, 280) and (480, 1000),
    /// off screen.
    /// </summary>
    public GameObject ConfirmQuitPanel;

    /// <summary>
    /// Loads first level
    /// </summary>
    public void PlayGame()
    {
        // "MainGame" must be in the build's scene list or loading fails.
        SceneManager.LoadScene("MainGame");
    }

    /// <summary>
    /// Opens confirm panel for quitting
    /// </summary>
    public void ConfirmExit()
    {
        //Set confirm panel on screen by changing it's visual parameters
        ConfirmQuitPanel.transform.position= new Vector2(480, 280);
    }

    /// <summary>
    /// Closes confirm panel for quitting
    /// </summary>
    public void CancelConfirmExit()
    {
        //Set confirm panel back off the screen
        ConfirmQuitPanel.transform.position = new Vector2(480, 1000);
    }

    /// <summary>
    /// Quit the game totally
    /// </summary>
    public void ExitGame()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
