using UnityEngine;
using UnityEngine.InputSystem;

public class PauseMenuScript : MonoBehaviour
{
    public ScenceManagerScript scene;
    /// <summary>
    /// Static, so it outlives scene loads and must be cleared before leaving the scene.
    /// </summary>
    public static bool isPaused; // bool for check if game is paused

    void Awake()
    {
        // get ScenceManagerScript from tag "Scene" for pause screen and other things
        scene = GameObject.FindGameObjectWithTag("Scene").GetComponent<ScenceManagerScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPause(InputValue value) // button for pause
    {
        pauseGame();
    }

    public void pauseGame() // pause the game
    {
        // Each call flips the state. With timeScale 0, physics and deltaTime-based movement stop.
        isPaused = !isPaused;
        if (isPaused)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
        scene.pauseGame(isPaused);
    }

    /// <summary>
    /// Loads no scene. Time.timeScale is global, so without this reset it would stay 0 in the next
    /// scene.
    /// </summary>
    public void mainMenu() // reset the pause state before leaving to the main menu
    {
        isPaused = false;
        Time.timeScale = 1f;

    }
}
