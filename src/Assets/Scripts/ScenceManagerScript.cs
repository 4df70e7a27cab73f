using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenceManagerScript : MonoBehaviour
{
    public GameObject gameOverScreen; 
    public GameObject pauseScreen;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void gameOver(bool isOver)
    {
        gameOverScreen.SetActive(isOver); // toggle game over screen based on input
    }

    /// <summary>
    /// Static values survive a scene load, so score, speed and scroll rate are set back to their
    /// starting values here.
    /// </summary>
    public void restartGame() // restart the level with buttons
    {
        // get scene name
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        // resets speed
        ScoreScript.playerScore = 0;
        ObjectScript.moveSpeed = 2;
        Parallax.animationSpeed = .01f;
    }

    public void pauseGame(bool isPause)
    {
        pauseScreen.SetActive(isPause);
    }

    /// <summary>
    /// The named scene must be in the build settings. It uses the same resets as restartGame.
    /// </summary>
    public void changeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        ScoreScript.playerScore = 0;
        ObjectScript.moveSpeed = 2;
        Parallax.animationSpeed = .01f;
    }
}
